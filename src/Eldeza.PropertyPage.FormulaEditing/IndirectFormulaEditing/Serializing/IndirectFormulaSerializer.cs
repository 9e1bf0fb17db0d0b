/*
 * Serializes an IndirectFormulaInline by handing its single expression substring to the matching
 * converter from the injected list and wrapping the resulting DTO in an IndirectFormulaInlineDto.
 * Deserializing reverses this: the converter is looked up by the type name stored in the substring
 * DTO, and the substring it rebuilds becomes a new IndirectFormulaInline.
 */
using Prisarix.Common.Guard;
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;
using Eldeza.ExpressionEditor.Visualization.Serialization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
// ReSharper disable ConvertTypeCheckPatternToNullCheck

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing;

using Dto;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IndirectFormulaSerializer : AtomicInlineSerializerBase<IndirectFormulaInline, IndirectFormulaInlineDto>
{
    public IndirectFormulaSerializer(IReadOnlyList<IExpressionSubstringDtoConverter> substringDtoConverters)
        : base(substringDtoConverters)
    {
        // This check runs only after the base constructor has already received the list.
        substringDtoConverters.ThrowIfArgumentIsNull(nameof(substringDtoConverters));
    }

    public override IndirectFormulaInlineDto ToDto(IndirectFormulaInline value, ISerializationContext context)
    {
        value.ThrowIfArgumentIsNull(nameof(value));

        // The converter is looked up by the substring's runtime type, so a converter for that
        // exact type must be in the injected list.
        var substringDto = GetConverterOrThrow(value.Substring.GetType()).ToDto(value.Substring, context);

        return new IndirectFormulaInlineDto
        {
            IndirectFormulaSubstringDto = substringDto
        };
    }

    public override bool TryFromDto(IndirectFormulaInlineDto dto, ISerializationContext context, [MaybeNullWhen(false)] out IndirectFormulaInline value)
    {
        dto.ThrowIfArgumentIsNull(nameof(dto));
        // The substring DTO must be set before its stored type name can be read on the next line.
        ThrowIfNotInitialized(dto.IndirectFormulaSubstringDto, dto, nameof(dto.IndirectFormulaSubstringDto));

        // The lookup uses the name that the substring converter wrote; for property substrings
        // this is the assembly-qualified name of IndirectFormulaPropertySubstring.
        var expressionSubstring = GetConverterOrThrow(dto.IndirectFormulaSubstringDto.ValueTypeFullName).FromDto(dto.IndirectFormulaSubstringDto, context);

        value = IndirectFormulaInline.Create(expressionSubstring);

        // Every path that does not throw returns true, so failures reach the caller as exceptions
        // rather than as false.
        return true;
    }
}
