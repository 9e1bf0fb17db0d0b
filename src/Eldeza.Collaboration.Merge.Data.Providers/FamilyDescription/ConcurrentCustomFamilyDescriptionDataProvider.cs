/*
 * Builds CustomFamilyDescriptionData snapshots of custom family descriptions. It builds them
 * either from a given description or by first reading the description for a model id through the
 * repository read access. The model-id overload only fetches and then reuses the description
 * overload.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;

// Resolve one instance within the merge session
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentCustomFamilyDescriptionDataProvider : IConcurrentCustomFamilyDescriptionDataProvider
{
    public ICustomFamilyDescriptionData GetData(ModelsRepository.Families.IReadOnlyCustomFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);

        // Copies id, facade id, family type, name and the data type id at this moment, so later
        // changes to the description don't show in the returned data.
        return new CustomFamilyDescriptionData(
            familyDescription.Id,
            familyDescription.FacadeId,
            familyDescription.FamilyType,
            familyDescription.Name,
            familyDescription.GetDataTypeId());
    }

    public ICustomFamilyDescriptionData GetData(
        ModelsRepository.DataProvider.ModelId modelId,
        ModelsRepository.Connection.IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        var familyDescription = readAccess.GetCustomFamilyDescription(modelId);
        // Called on this instance directly, so a logging wrapper around this provider records only
        // the outer call; the fetched description is null-checked there.
        return GetData(familyDescription);
    }
}
