/*
 * Copies a property description into a DTO, writing its runtime type as a string for
 * FamilyDescriptionFromDtoConverter to resolve on read.
 */
using Eldeza.Api.Model.Serialization.Protobuf.Dto;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters;

[NamingScheme(NamingScheme.PascalCase)]
internal sealed class PropertyDescriptionToDtoConverter
{
    public PropertyDescriptionDto Convert(IExchangePropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);
        return new PropertyDescriptionDto
        {
            Id                 = propertyDescription.Id,
            Name               = propertyDescription.Name,
            TypeName           = propertyDescription.PropertyType.AssemblyQualifiedName ??
                                 propertyDescription.PropertyType.FullName             ?? string.Empty,
            CategoryName       = propertyDescription.CategoryName,
            Clarification      = propertyDescription.Clarification,
            RangeValidValues   = propertyDescription.RangeValidValues.ToList()
        };
    }
}
