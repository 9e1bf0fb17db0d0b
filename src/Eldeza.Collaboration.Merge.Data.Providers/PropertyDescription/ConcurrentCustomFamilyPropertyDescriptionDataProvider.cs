/*
 * Builds the merge data for a property of a custom family description. A property is reached
 * either by its repository object id, which reads it and looks up its family, or by a custom
 * family description plus a value field id. Both routes end in the private GetData, which adds the
 * family's data from the injected family description provider.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;

/// <summary>
/// One instance per merge session; a custom family's property is a repository property
/// description, described with its id, field, data type and the custom family description it
/// belongs to.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentCustomFamilyPropertyDescriptionDataProvider : IConcurrentCustomFamilyPropertyDescriptionDataProvider
{
    /// <summary>
    /// Supplies the family description data that is embedded in each built result.
    /// </summary>
    private readonly IConcurrentCustomFamilyDescriptionDataProvider _familyDescriptionDataProvider;

    public ConcurrentCustomFamilyPropertyDescriptionDataProvider(IConcurrentCustomFamilyDescriptionDataProvider familyDescriptionDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescriptionDataProvider);

        _familyDescriptionDataProvider = familyDescriptionDataProvider;
    }

    public ICustomFamilyPropertyDescriptionData GetData(RepositoryObjectId propertyId, IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(propertyId);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // The object id is wrapped in an InstanceId to read the property description through the
        // read access.
        var property = readAccess.GetRepositoryPropertyDescription(new InstanceId(propertyId));
        // Throws InvalidOperationException when the property has no family description, and also
        // when its family is not a custom one, such as a predefined family.
        if (!property.TryGetFamilyDescription(out var familyDescription) || familyDescription is not IReadOnlyCustomFamilyDescription customFamilyDescription)
        {
            throw new InvalidOperationException($"Property description {propertyId} belongs to no custom family description");
        }

        return GetData(customFamilyDescription, property);
    }

    public ICustomFamilyPropertyDescriptionData GetData(IReadOnlyCustomFamilyDescription familyDescription, DataValueFieldId fieldId, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        Guard.ThrowIf.Argument.IsNull(fieldId);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // The family's description for the field is cast to the repository property description
        // type that the private GetData needs; a description of any other type throws
        // InvalidCastException.
        return GetData(familyDescription, (IReadOnlyRepositoryPropertyDescription)familyDescription.GetPropertyDescription(fieldId));
    }

    /// <summary>
    /// The value field is keyed by the property's PropertyId, while the result's own id is the
    /// description's Id.
    /// </summary>
    private ICustomFamilyPropertyDescriptionData GetData(IReadOnlyCustomFamilyDescription familyDescription, IReadOnlyRepositoryPropertyDescription property) =>
        new CustomFamilyPropertyDescriptionData(
            property.Id,
            new ValueFieldData(property.PropertyId, property.ValueType, property.ValueTypeDefinitionId),
            _familyDescriptionDataProvider.GetData(familyDescription),
            property.GetDataTypeId(),
            property.Name);
}
