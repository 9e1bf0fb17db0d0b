/*
 * Serializes a sum mask substring as the text form of its property identity. Reading back parses
 * that text into the Guid passed as the value argument. A missing identity throws. Text that is
 * not a Guid yields Guid.Empty with a false result.
 */
namespace Eldeza.TableView.Visualization.Serialization.Dto.Converters;

using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using ExpressionEditor.Visualization.Serialization.Dto;
using ExpressionEditor.Visualization.Serialization.Dto.Converters;
using ExpressionEditor.Visualization.Substring;
using ModelsRepository.DataProvider.TypesConverters;
using Substrings.Creators;
using Substrings;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal class SumMaskSubstringDtoConverter : MaskSubstringDtoConverterBase<SumMaskSubstring, Guid,
    SumMaskSubstringDto>
{
    public SumMaskSubstringDtoConverter(IMaskSubstringCreator<Guid, SumMaskSubstring> substringCreator) : base(
        substringCreator)
    {
        Guard.ThrowIf.Argument.IsNull(substringCreator);
    }

    protected override SumMaskSubstringDto ToDto(SumMaskSubstring objInstance, Clipboard.ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);

        var result = new SumMaskSubstringDto
        {
            PropertyIdentity = objInstance.PropertyIdentity.ToString()
        };

        return result;
    }

    protected override bool TryExtractValueArgsFromDto(SumMaskSubstringDto dtoObject,
        Clipboard.ISerializationContext context, out Guid args)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);

        // The null check comes before parsing, so an absent value is reported as an uninitialized
        // DTO rather than a parse failure.
        if (dtoObject.PropertyIdentity == null)
            throw new DtoWasNotInitException($"{nameof(SumMaskSubstringDto)}.PropertyIdentity");

        var propertyIdentityParsed =
            Guid.TryParse(dtoObject.PropertyIdentity, out var propertyIdentity);

        // For example, "12" does not parse, so args is Guid.Empty and the method returns false.
        if (!propertyIdentityParsed)
        {
            args = Guid.Empty;

            return false;
        }

        args = propertyIdentity;

        return true;
    }
}
