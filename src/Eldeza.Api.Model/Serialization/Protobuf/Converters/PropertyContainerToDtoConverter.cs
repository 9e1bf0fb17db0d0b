/*
 * Converts a read-only property container into a DTO. Each (description, value) pair is passed to
 * PropertyValueToDtoConverter, and the container's enumeration order is kept.
 */
using Eldeza.Api.Model.Serialization.Protobuf.Dto;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters;

[NamingScheme(NamingScheme.PascalCase)]
internal sealed class PropertyContainerToDtoConverter
{
    private readonly PropertyValueToDtoConverter _valueToDtoConverter;

    public PropertyContainerToDtoConverter(PropertyValueToDtoConverter valueToDtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(valueToDtoConverter);
        _valueToDtoConverter = valueToDtoConverter;
    }

    public PropertyContainerDto Convert(IReadOnlyExchangePropertyValues container)
    {
        Guard.ThrowIf.Argument.IsNull(container);
        // The list is pre-sized to the value count because exactly one DTO is added per value.
        var dto = new PropertyContainerDto
        {
            Values = new List<PropertyValueDto>(container.Values.Count)
        };
        foreach (var (description, value) in container.Values)
            dto.Values.Add(_valueToDtoConverter.Convert(description, value));
        return dto;
    }
}
