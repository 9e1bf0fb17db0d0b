/*
 * Converts one property value into a value DTO, the reverse of the per-value step in
 * PropertyContainerFromDtoConverter. The converter is chosen by the description's PropertyType and
 * turns the value into its DTO form. The result is packed together with the converter's DtoType.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters;

[NamingScheme(NamingScheme.PascalCase)]
internal sealed class PropertyValueToDtoConverter
{
    private readonly IDtoConvertersProvider _dtoConvertersProvider;

    public PropertyValueToDtoConverter(IDtoConvertersProvider dtoConvertersProvider)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConvertersProvider);
        _dtoConvertersProvider = dtoConvertersProvider;
    }

    public Dto.PropertyValueDto Convert(IExchangePropertyDescription description, IExchangePropertyValue value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(description);
        var converter = _dtoConvertersProvider.GetDtoConverter(description.PropertyType);
        var dtoValue  = converter.ToDtoDirect(value.Value);
        return new Dto.PropertyValueDto
        {
            PropertyDescriptionId = description.Id,
            FamilyId              = description.FamilyId.ToGuid(),
            Value                 = Dto.PropertyValuePayload.Pack(dtoValue, converter.DtoType)
        };
    }
}
