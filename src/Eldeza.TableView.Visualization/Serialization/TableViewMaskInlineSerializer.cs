/*
 * Converts a table-view mask inline to and from its DTO, handing the inner substring to whichever
 * registered substring converter matches it. Going out, the converter is chosen by the substring's
 * runtime type. Coming back, it is chosen by the type name stored in the DTO.
 */
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Serialization;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;
using Eldeza.TableView.Visualization.Serialization.Dto;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TableView.Visualization.Serialization;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TableViewMaskInlineSerializer : AtomicInlineSerializerBase<
    TableViewMaskInline, TableViewMaskInlineDto>
{
    public TableViewMaskInlineSerializer(
        IReadOnlyList<IExpressionSubstringDtoConverter> substringDtoConverters)
        :base(substringDtoConverters)
    {
        ThrowIf.Argument.IsNull(substringDtoConverters, nameof(substringDtoConverters));
    }

    public override TableViewMaskInlineDto ToDto(TableViewMaskInline inline, ISerializationContext context)
    {
        ThrowIf.Argument.IsNull(inline, nameof(inline));

        // The lookup uses the substring's concrete runtime type rather than its declared type, so
        // each substring class needs its own converter or GetConverterOrThrow throws.
        var substringDto = GetConverterOrThrow(inline.Substring.GetType()).ToDto(inline.Substring, context);
        return new TableViewMaskInlineDto()
        {
            MaskSubstringDto = substringDto
        };
    }

    public override bool TryFromDto(TableViewMaskInlineDto inlineDto, ISerializationContext context, [MaybeNullWhen(false)] out TableViewMaskInline inline)
    {
        ThrowIf.Argument.IsNull(inlineDto, nameof(inlineDto));
        // A DTO without its substring part is rejected here, before any converter lookup.
        ThrowIfNotInitialized(inlineDto.MaskSubstringDto, inlineDto, nameof(inlineDto.MaskSubstringDto));

        var substring = GetConverterOrThrow(inlineDto.MaskSubstringDto.ValueTypeFullName)
            .FromDto(inlineDto.MaskSubstringDto, context);

        inline = TableViewMaskInline.Create(substring);
        // Every failure above surfaces as an exception, so reaching this line always means
        // success.
        return true;
    }
}
