/*
 * Builds the merge data for one value field of a predefined family description. The family's data
 * is fetched from the injected provider first, and then the field is looked up in the family. A
 * described field yields predefined property data; an undescribed field yields unknown property
 * data that still carries the family.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;

/// <summary>
/// One instance per merge session; a field the predefined family description does not describe
/// is given as an unknown property of that family.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentPredefinedFamilyPropertyDescriptionDataProvider : IConcurrentPredefinedFamilyPropertyDescriptionDataProvider
{
    private readonly IConcurrentPredefinedFamilyDescriptionDataProvider _familyDescriptionDataProvider;

    public ConcurrentPredefinedFamilyPropertyDescriptionDataProvider(IConcurrentPredefinedFamilyDescriptionDataProvider familyDescriptionDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescriptionDataProvider);

        _familyDescriptionDataProvider = familyDescriptionDataProvider;
    }

    public IPredefinedFamilyPropertyDescriptionData GetData(IPredefinedFamilyDescription familyDescription, DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        Guard.ThrowIf.Argument.IsNull(fieldId);

        // Computed before the lookup because both the known and the unknown results carry it.
        var familyDescriptionData = _familyDescriptionDataProvider.GetData(familyDescription);
        if (!familyDescription.TryGetPropertyDescription(fieldId, out var property))
        {
            return new UnknownPropertyDescriptionData(familyDescriptionData);
        }

        // The value field keeps the caller's field id and takes the value type and definition id
        // from the found description.
        return new PredefinedFamilyPropertyDescriptionData(
            new ValueFieldData(fieldId, property.ValueType, property.ValueTypeDefinitionId), familyDescriptionData, property.Name);
    }
}
