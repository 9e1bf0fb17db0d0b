/*
 * Fills an existing ExchangePropertyValuesContainer from a container DTO. Each value DTO is
 * matched to a description through its (family Guid, property id) pair, using the lookup built by
 * PropertyDescriptionLookupCreator. Values with no matching description are skipped without error.
 * For a match, the payload is unpacked into the converter's DTO type, turned into a runtime value
 * and wrapped by ExchangePropertyValueCreator. The result is then set on the container.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters.FromDto;

[NamingScheme(NamingScheme.PascalCase)]
internal sealed class PropertyContainerFromDtoConverter
{
    private readonly IDtoConvertersProvider _dtoConvertersProvider;

    public PropertyContainerFromDtoConverter(IDtoConvertersProvider dtoConvertersProvider)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConvertersProvider);
        _dtoConvertersProvider = dtoConvertersProvider;
    }

    public void Convert(ExchangePropertyValuesContainer container, Dto.PropertyContainerDto containerDto,
                        Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<PropertyDescriptionKey, IExchangePropertyDescription> propertiesDescriptionLookup)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertiesDescriptionLookup.IsValid,nameof(propertiesDescriptionLookup));
        if (!propertiesDescriptionLookup.IsValid)
            throw new ArgumentException("Value should be valid.", nameof(propertiesDescriptionLookup));

        Guard.ThrowIf.Argument.IsNull(containerDto);
        Guard.ThrowIf.Argument.IsNull(container);

        foreach (var propertyValueDto in containerDto.Values)
        {
            var key = new PropertyDescriptionKey(propertyValueDto.FamilyId, propertyValueDto.PropertyDescriptionId);
            if (propertiesDescriptionLookup.TryGetValue(key, out var propertyDescription))
            {
                // The null check sits inside the match, so a null payload is only an error for a
                // property that has a known description.
                if (propertyValueDto.Value is null)
                    throw new InvalidOperationException(
                        $"PropertyValueDto for '{propertyValueDto.PropertyDescriptionId}' in family '{propertyValueDto.FamilyId}' has a null payload.");

                var converter     = _dtoConvertersProvider.GetDtoConverter(propertyDescription.PropertyType);
                var dtoValue      = propertyValueDto.Value.Unpack(converter.DtoType);
                var runtimeValue  = converter.FromDtoDirect(dtoValue);
                // The same PropertyType selects both the converter and the generic argument, so
                // FromDtoDirect must return a value castable to that type.
                var exchangeValue = ExchangePropertyValueCreator.Create(propertyDescription, runtimeValue, propertyDescription.PropertyType);
                container.SetValueRaw(propertyDescription, exchangeValue);
            }
        }
    }
}
