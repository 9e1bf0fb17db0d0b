/*
 * Converts a ReferenceValueFormulaInline to and from its DTO. The inline's single Substring goes
 * through the substring converter for its type, and the result is kept in
 * ReferExpressionSubstringDto.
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
internal sealed class ReferenceValueFormulaInlineSerializer
    : AtomicInlineSerializerBase<ReferenceValueFormulaInline, ReferenceValueFormulaInlineDto>
{
    public ReferenceValueFormulaInlineSerializer(IReadOnlyList<IExpressionSubstringDtoConverter> substringDtoConverters)
        : base(substringDtoConverters)
    {
        Guard.ThrowIf.Argument.IsNull(substringDtoConverters, nameof(substringDtoConverters));
    }

    public override ReferenceValueFormulaInlineDto ToDto(
        ReferenceValueFormulaInline inline, ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(inline, nameof(inline));

        // The converter is picked by the runtime type of Substring, through the Type overload of
        // GetConverterOrThrow.
        var expressionSubstringDto = GetConverterOrThrow(inline.Substring.GetType()).ToDto(inline.Substring, context);

        return new ReferenceValueFormulaInlineDto
        {
            ReferExpressionSubstringDto = expressionSubstringDto
        };
    }

    public override bool TryFromDto(
        ReferenceValueFormulaInlineDto inlineDto, ISerializationContext context, [MaybeNullWhen(false)] out ReferenceValueFormulaInline inline)
    {
        Guard.ThrowIf.Argument.IsNull(inlineDto, nameof(inlineDto));
        // ReferExpressionSubstringDto is checked before its ValueTypeFullName is read below.
        ThrowIfNotInitialized(inlineDto.ReferExpressionSubstringDto, inlineDto, nameof(inlineDto.ReferExpressionSubstringDto));
        // Only the type name survives in the DTO, so the converter is resolved from
        // ValueTypeFullName through the base class string lookup.
        var substring = GetConverterOrThrow(inlineDto.ReferExpressionSubstringDto.ValueTypeFullName)
            .FromDto(inlineDto.ReferExpressionSubstringDto, context);

        inline = ReferenceValueFormulaInline.Create(substring);
        // Always returns true. Any failure comes out as an exception from the guards or converters
        // instead.
        return true;
    }
}
