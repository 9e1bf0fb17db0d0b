/*
 * Holds the property descriptions of one family facade together with the ids of its owner
 * families, and indexes the properties by field id for lookup. The constructor builds the index
 * once, while Properties keeps the list in the order given. GetPropertyDescription throws
 * KeyNotFoundException for an unknown field, and TryGetPropertyDescription returns false instead.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage;

internal sealed class FamilyDescriptionData : IFamilyDescriptionData
{
    private readonly IReadOnlyDictionary<DataValueFieldId, IPropertyDescriptionData> _properties;

    public FamilyDescriptionData(
        FamilyFacadeId facadeId,
        IReadOnlyList<IPropertyDescriptionData> properties,
        IReadOnlyList<FamilyId> ownerFamilyIds)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        Guard.ThrowIf.Argument.IsNull(ownerFamilyIds);
        Guard.ThrowIf.Argument.IsNull(properties);

        // ToDictionary throws ArgumentException when two properties share a PropertyId, so the
        // list must hold each field id at most once.
        _properties = properties.ToDictionary(p => p.PropertyId, p => p);

        FacadeId = facadeId;
        Properties = properties;
        OwnerFamilyIds = ownerFamilyIds;
    }

    public IReadOnlyList<FamilyId> OwnerFamilyIds { get; }

    public FamilyFacadeId FacadeId { get; }

    public IReadOnlyList<IPropertyDescriptionData> Properties { get; }

    public IPropertyDescriptionData GetPropertyDescription(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        if (_properties.TryGetValue(fieldId, out var descriptionData))
        {
            return descriptionData;
        }

        throw new KeyNotFoundException(fieldId.ToString());
    }

    public bool TryGetPropertyDescription(
        DataValueFieldId fieldId,
        [MaybeNullWhen(false)] out IPropertyDescriptionData descriptionData)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        return _properties.TryGetValue(fieldId, out descriptionData);
    }
}
