/*
 * An immutable pairing of an instance field id with its property description and family data. The
 * constructor rejects null for both reference arguments before storing them.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.ValueField;

public sealed class InstanceFieldData
{
    public InstanceFieldData(InstanceFieldId id, IPropertyDescriptionData propertyDescription, IFamilyData familyData)
    {
        Guard.ThrowIf.Argument.IsNull(familyData);
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        Id = id;
        PropertyDescription = propertyDescription;
        FamilyData = familyData;
    }

    public InstanceFieldId Id { get; }

    public IPropertyDescriptionData PropertyDescription { get; }

    public IFamilyData FamilyData { get; }
}
