/*
 * Serializes a text mask substring as its text plus the converter's ValueTypeFullName, and reads
 * the text back as the string value argument. A DTO without text throws rather than returning
 * false.
 */
namespace Eldeza.TableView.Visualization.Serialization.Dto.Converters;

using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using ExpressionEditor.Visualization.Serialization.Dto.Converters;
using ModelsRepository.DataProvider.TypesConverters;
using Substrings;
using Substrings.Creators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TextMaskSubstringDtoConverter : MaskSubstringDtoConverterBase<Substrings.TextMaskSubstring, string,
    TextMaskSubstringDto>
{
    public TextMaskSubstringDtoConverter(IMaskSubstringCreator<string, TextMaskSubstring> substringCreator) : base(
        substringCreator)
    {
        Guard.ThrowIf.Argument.IsNull(substringCreator);
    }

    protected override TextMaskSubstringDto ToDto(TextMaskSubstring objInstance, Clipboard.ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);

        // ValueTypeFullName comes from the converter rather than from the instance, so every DTO
        // written by one converter carries the same value.
        var result = new TextMaskSubstringDto
        {
            Text = objInstance.Text,
            ValueTypeFullName = this.ValueTypeFullName
        };

        return result;
    }

    protected override bool TryExtractValueArgsFromDto(TextMaskSubstringDto dtoObject,
        Clipboard.ISerializationContext context, out string? args)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);

        // The DTO's ValueTypeFullName is not read back; only the text becomes the argument.
        args = dtoObject.Text ?? throw new DtoWasNotInitException($"{nameof(TextMaskSubstringDto)}.Text");

        return true;
    }
}
