/*
 * Builds custom family data for a merge from a family's description data, id, data type id and
 * owner data. The three GetData overloads chain into each other: a RepositoryObjectId is wrapped
 * as a FamilyId, the FamilyId is resolved to a family through the read access, and the family
 * overload does the assembling. The same read access runs through every step, because the lookup
 * and the owner data both need it.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.Collaboration.Merge.Data.Providers.Family;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentCustomFamilyDataProvider : IConcurrentCustomFamilyDataProvider
{
    private readonly IConcurrentCustomFamilyDescriptionDataProvider _customFamilyDescriptionDataProvider;
    private readonly IConcurrentFamilyOwnerDataProvider _ownerDataProvider;

    public ConcurrentCustomFamilyDataProvider(
        IConcurrentCustomFamilyDescriptionDataProvider customFamilyDescriptionDataProvider,
        IConcurrentFamilyOwnerDataProvider ownerDataProvider)
    {
        ArgumentNullException.ThrowIfNull(ownerDataProvider);
        ArgumentNullException.ThrowIfNull(customFamilyDescriptionDataProvider);

        _customFamilyDescriptionDataProvider = customFamilyDescriptionDataProvider;
        _ownerDataProvider = ownerDataProvider;
    }

    public ICustomFamilyData GetData(IReadOnlyCustomFamily family, IRepositoryReadAccess readAccess)
    {
        ArgumentNullException.ThrowIfNull(readAccess);
        ArgumentNullException.ThrowIfNull(family);

        // Description data depends only on the family description, while owner data also needs the
        // read access.
        var familyDescriptionData = _customFamilyDescriptionDataProvider.GetData(family.FamilyDescription);
        var ownerData = _ownerDataProvider.GetOwnerData(family, readAccess);

        return new CustomFamilyData(familyDescriptionData, family.Id, family.GetDataTypeId(), ownerData);
    }

    public ICustomFamilyData GetData(RepositoryObjectId familyId, IRepositoryReadAccess readAccess)
    {
        ArgumentNullException.ThrowIfNull(readAccess);
        ArgumentNullException.ThrowIfNull(familyId);

        // The id is null-checked above because the FamilyId overload checks only the read access.
        return GetData(new FamilyId(familyId), readAccess);
    }

    public ICustomFamilyData GetData(FamilyId familyId, IRepositoryReadAccess readAccess)
    {
        ArgumentNullException.ThrowIfNull(readAccess);

        var family = readAccess.GetCustomFamily(familyId);

        return GetData(family, readAccess);
    }
}
