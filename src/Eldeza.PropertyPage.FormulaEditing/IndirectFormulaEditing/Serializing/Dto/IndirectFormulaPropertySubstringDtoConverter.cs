/*
 * Converts an IndirectFormulaPropertySubstring to and from an IndirectFormulaPropertySubstringDto,
 * mapping its instance field id to a DTO form and back through a
 * DtoIndirectInstanceFieldIdConverter. ToDto also stores the assembly-qualified name of the
 * substring type, which IndirectFormulaSerializer later uses to find a converter by name. FromDto
 * rebuilds a real substring only when the context is an IIndirectFormulaStateProvider. In that
 * case it first replaces the stored product instance id with the editor's current dependency id,
 * then creates the substring through IndirectFormulaPropertySubstringCreator.
 */
using Prisarix.Common.Guard;
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using System;
using Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing;
// ReSharper disable ConvertTypeCheckPatternToNullCheck

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing.Dto;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IndirectFormulaPropertySubstringDtoConverter : IExpressionSubstringDtoConverter
{
    /// <summary>
    /// Created together with the converter and used in both directions to map the instance field
    /// id.
    /// </summary>
    private readonly DtoIndirectInstanceFieldIdConverter _dtoIndirectInstanceFieldIdConverter = new();

    public Type ValueType => typeof(IndirectFormulaPropertySubstring);

    public ExpressionSubstringDto ToDto(IExpressionSubstring value, ISerializationContext context)
    {
        value.ThrowIfArgumentIsNull(nameof(value));
        // Any other substring type is rejected with an ArgumentException that names both the
        // expected type and the actual type.
        if (value is not IndirectFormulaPropertySubstring parameterSubstring)
            throw new ArgumentException($"Type of input value has to be {typeof(IndirectFormulaPropertySubstring)}, but was {value.GetType()}");

        // ValueTypeFullName is the key the serializer later uses to pick a converter by name, so
        // it must match this converter's ValueType.
        return new IndirectFormulaPropertySubstringDto
        {
            DtoIndirectInstanceFieldId = _dtoIndirectInstanceFieldIdConverter.ToDto(parameterSubstring.InstanceFieldId),
            ValueTypeFullName = ValueType.AssemblyQualifiedName!
        };
    }

    public IExpressionSubstring FromDto(ExpressionSubstringDto value, ISerializationContext context)
    {
        value.ThrowIfArgumentIsNull(nameof(value));
        if (value is not IndirectFormulaPropertySubstringDto indirectFormulaPropertySubstringDtoObject)
            throw new ArgumentException($"Type of input value has to be {typeof(IndirectFormulaPropertySubstringDto)}, but was {value.GetType()}");

        // A null context, or one that is not a state provider, also lands here. The DTO's field id
        // is then ignored and an error substring with a default IndirectInstanceFieldId is
        // returned instead of an exception.
        if (context is not IIndirectFormulaStateProvider indirectFormulaContext)
            return IndirectFormulaPropertySubstringCreator.CreateWithError(new IndirectInstanceFieldId());

        var indirectInstanceFieldId = ExtractValueArgsFromDto(indirectFormulaPropertySubstringDtoObject, indirectFormulaContext);

        return IndirectFormulaPropertySubstringCreator.Create(indirectInstanceFieldId, indirectFormulaContext);
    }

    private IndirectInstanceFieldId ExtractValueArgsFromDto(
        IndirectFormulaPropertySubstringDto indirectFormulaPropertySubstringDtoObject,
        IIndirectFormulaStateProvider context)
    {
        // A DTO whose field id was never set is reported through DtoWasNotInitException, which
        // names the missing property.
        if (indirectFormulaPropertySubstringDtoObject.DtoIndirectInstanceFieldId == null)
            throw new DtoWasNotInitException($"{nameof(IndirectFormulaPropertySubstringDto)}.{nameof(IndirectFormulaPropertySubstringDto
                                                    .DtoIndirectInstanceFieldId)}");

        var fieldId = _dtoIndirectInstanceFieldIdConverter.FromDto(indirectFormulaPropertySubstringDtoObject.DtoIndirectInstanceFieldId);
        return EnsureInstanceFieldIdIsUpToDate(context, fieldId);
    }

    /// <summary>
    /// Example: a substring is copied while the editor depends on instance A and is pasted where
    /// GetDependencyInstanceId returns B. Equals then reports a difference, so the returned id
    /// carries B and keeps every other field of the decoded id.
    /// </summary>
    private static IndirectInstanceFieldId EnsureInstanceFieldIdIsUpToDate(
        IIndirectFormulaStateProvider indirectFormulaContext,
        IndirectInstanceFieldId fieldId)
    {
        var dependencyInstanceId = indirectFormulaContext.GetDependencyInstanceId();

        if (!dependencyInstanceId.Equals(fieldId.ProductInstanceId))
        {
            // The with expression makes a changed copy and leaves the decoded id as it was.
            return fieldId with { ProductInstanceId = dependencyInstanceId };
        }

        return fieldId;
    }
}
