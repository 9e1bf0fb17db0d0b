/*
 * Flattens a family registry into one lookup keyed by (family Guid, property id). A value DTO can
 * then find its description in a single step.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters.FromDto;

[NamingScheme(NamingScheme.PascalCase)]
internal static class PropertyDescriptionLookupCreator
{
    public static ConstantDictionary<PropertyDescriptionKey, IExchangePropertyDescription> Create(
        ConstantDictionary<Guid, IExchangeFamilyDescription> familyRegistry)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(familyRegistry.IsValid, nameof(familyRegistry));

        // Starts at zero capacity because the total property count is not computed beforehand.
        var builder = ConstantDictionary.CreateBuilder<PropertyDescriptionKey, IExchangePropertyDescription>(0);
        foreach (var (familyId, familyDescription) in familyRegistry)
        foreach (var (propertyId, description)    in familyDescription.PropertyDescriptions)
            builder[new PropertyDescriptionKey(familyId, propertyId)] = description;
        return builder.MoveToConstant();
    }
}
