/*
 * Generic base for converters whose substring can be rebuilt from a single argument value of type
 * TValueArgs. The public ToDto and FromDto check the runtime types, then call the two abstract
 * hooks: a typed ToDto, and TryExtractValueArgsFromDto, whose output is passed to the injected
 * creator. If extraction reports false, the creator's CreateWithError is used instead of Create,
 * with whatever args the hook set.
 */
using System;
using Eldeza.Clipboard;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Guard;

namespace Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;

internal abstract class PropertyFilterExpressionSubstringDtoConverterBase<TValue, TValueArgs, TDto> :
    IExpressionSubstringDtoConverter
    where TValue : IEditorPropertyFilterExpressionSubstring
    where TDto : ExpressionSubstringDto
{
    private readonly IExpressionSubstringCreator<TValueArgs, TValue> _substringCreator;

    protected PropertyFilterExpressionSubstringDtoConverterBase(
        IExpressionSubstringCreator<TValueArgs, TValue> substringCreator)
    {
        ThrowIf.Argument.IsNull(substringCreator);
        _substringCreator = substringCreator;
    }

    /// <summary>
    /// Reports TValue, matching the type check in ToDto below.
    /// </summary>
    public Type ValueType => typeof(TValue);

    /// <summary>
    /// Stored in DTOs by subclasses; the null-forgiving operator assumes TValue is a concrete type
    /// with an assembly-qualified name.
    /// </summary>
    protected string ValueTypeFullName => typeof(TValue).AssemblyQualifiedName!;

    public ExpressionSubstringDto ToDto(IExpressionSubstring value, ISerializationContext context)
    {
        ThrowIf.Argument.IsNull(value);
        // A substring of another type throws ArgumentException naming both types, e.g. expected
        // TValue but got the actual runtime type.
        if (value is not TValue typedValue)
            throw new ArgumentException(
                $"Type of input value has to be {typeof(TValue)}, but was {value.GetType()}");
        // Calls the abstract typed overload; the serialization context is not passed on to it.
        return ToDto(typedValue);
    }

    public IExpressionSubstring FromDto(ExpressionSubstringDto value, ISerializationContext context)
    {
        ThrowIf.Argument.IsNull(value);
        if (value is not TDto dtoValue)
            throw new ArgumentException($"Type of input value has to be {typeof(TDto)}, but was {value.GetType()}");

        // The false branch still uses args, so a hook returning false must assign a value that
        // CreateWithError can take.
        if (!TryExtractValueArgsFromDto(dtoValue, context, out var args)) return _substringCreator.CreateWithError(args);

        return _substringCreator.Create(args);
    }

    protected abstract TDto ToDto(TValue objInstance);

    protected abstract bool TryExtractValueArgsFromDto(TDto dtoObject, ISerializationContext context,
        out TValueArgs args);
}
