/*
 * Converts a PropertyFilterConditionInline to and from its DTO. Its single Substring is handed to
 * the substring converter for that substring's type, and the converted result is stored in
 * ExpressionSubstringDto.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;

namespace Eldeza.ExpressionEditor.Visualization.Serialization;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class PropertyFilterConditionInlineSerializer
    : AtomicInlineSerializerBase<PropertyFilterConditionInline, PropertyFilterConditionInlineDto>
{
    public PropertyFilterConditionInlineSerializer(IReadOnlyList<IExpressionSubstringDtoConverter> substringDtoConverters)
        : base(substringDtoConverters)
    {
        Guard.ThrowIf.Argument.IsNull(substringDtoConverters, nameof(substringDtoConverters));
    }

    public override PropertyFilterConditionInlineDto ToDto(PropertyFilterConditionInline inline, ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(inline, nameof(inline));

        // The converter is chosen by the runtime type of Substring, through the Type overload of
        // GetConverterOrThrow.
        var expressionSubstringDto = GetConverterOrThrow(inline.Substring.GetType()).ToDto(inline.Substring, context);

        return new PropertyFilterConditionInlineDto{ ExpressionSubstringDto = expressionSubstringDto };
    }

    public override bool TryFromDto(
        PropertyFilterConditionInlineDto inlineDto, ISerializationContext context, [MaybeNullWhen(false)] out PropertyFilterConditionInline inline)
    {
        Guard.ThrowIf.Argument.IsNull(inlineDto, nameof(inlineDto));
        // ExpressionSubstringDto is checked before its ValueTypeFullName is read on the next line.
        ThrowIfNotInitialized(inlineDto.ExpressionSubstringDto, inlineDto, nameof(inlineDto.ExpressionSubstringDto));
        // When reading back, the DTO carries only the type name, so the converter is found by the
        // ValueTypeFullName string through the base class lookup.
        var substring = GetConverterOrThrow(inlineDto.ExpressionSubstringDto.ValueTypeFullName)
            .FromDto(inlineDto.ExpressionSubstringDto, context);

        inline = PropertyFilterConditionInline.Create(substring);
        // Always returns true. Problems surface as exceptions from the guards or converters, never
        // as a false result.
        return true;
    }
}
