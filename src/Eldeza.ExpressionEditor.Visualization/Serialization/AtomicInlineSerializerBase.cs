/*
 * Bridges the untyped AtomicInline and AtomicInlineDto interface to the typed ToDto and TryFromDto
 * of ClipboardDtoConverterBase. It checks that the runtime types match TInline and TInlineDto
 * before delegating. Derived serializers get a table of substring converters keyed by each
 * converter's ValueType. They resolve a converter from a type name stored in a DTO through
 * GetConverterOrThrow.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ExpressionEditor.Visualization.Serialization;

public abstract partial class AtomicInlineSerializerBase<TInline, TInlineDto>
    : ClipboardDtoConverterBase<TInline, TInlineDto>, IAtomicInlineDtoConverter
where TInline : AtomicInline
where TInlineDto : AtomicInlineDto
{
    public AtomicInlineDto ToAtomicInlineDto(AtomicInline inline, ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(inline, nameof(inline));
        // A wrong inline type is a caller error, so it throws InvalidOperationException instead of
        // being reported as a failed conversion.
        if (inline is not TInline casted)
        {
            throw new InvalidOperationException(
                $"The input inline must be of type {nameof(TInline)}, but was {inline.GetType().Name}");
        }

        return (AtomicInlineDto)ToDto(casted, context);
    }

    public bool TryFromAtomicInlineDto(AtomicInlineDto dto, ISerializationContext context, [MaybeNullWhen(false)] out AtomicInline value)
    {
        Guard.ThrowIf.Argument.IsNull(dto, nameof(dto));
        if (dto is not TInlineDto inlineDto)
        {
            throw new InvalidOperationException(
                $"The input inline dto must be of type {nameof(TInlineDto)}, but was {dto.GetType().Name}");
        }

        // value receives result even when success is false, so callers must check the return value
        // before using value.
        var success = TryFromDto(inlineDto, context, out var result);
        value = result;

        return success;
    }

    protected AtomicInlineSerializerBase(IReadOnlyList<IExpressionSubstringDtoConverter> substringDtoConverters)
    {
        Guard.ThrowIf.Argument.IsNull(substringDtoConverters, nameof(substringDtoConverters));
        // Each injected converter is stored under its ValueType, which is the type of substring it
        // handles.
        _maskSubstringDtoConverters = substringDtoConverters.ToConstantDictionary(c => c.ValueType);
    }

    protected IExpressionSubstringDtoConverter GetConverterOrThrow(string typeName)
    {
        // A null name fails here as a precondition, before Type.GetType is tried.
        Guard.ThrowIf.Precondition.Failed(typeName != null, "Cannot get a type because value type name is null");
        var type = GetTypeOrThrow(typeName);
        return GetConverterOrThrow(type);
    }

    private static Type GetTypeOrThrow(string typeName)
    {
        // Type.GetType returns null for an unknown name, and the next line turns that into a
        // precondition failure. A name that is not assembly-qualified is looked up only in the
        // executing assembly and the core library.
        var type = Type.GetType(typeName);
        Guard.ThrowIf.Precondition.Failed(type != null, $"Cannot get a type by name `{typeName}`");
        return type;
    }

    private readonly ConstantDictionary<Type, IExpressionSubstringDtoConverter> _maskSubstringDtoConverters;
}
