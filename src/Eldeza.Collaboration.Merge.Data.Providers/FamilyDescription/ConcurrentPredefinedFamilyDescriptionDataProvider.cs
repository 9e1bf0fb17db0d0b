/*
 * Builds a PredefinedFamilyDescriptionData snapshot from a predefined family description's facade
 * id, family type and name. Unlike the custom variant, it copies no id and no data type id.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;

// Resolve one instance within the merge session
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentPredefinedFamilyDescriptionDataProvider : IConcurrentPredefinedFamilyDescriptionDataProvider
{
    public IPredefinedFamilyDescriptionData GetData(IPredefinedFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);

        // The three values are copied now, so the snapshot doesn't follow later changes to the
        // description.
        return new PredefinedFamilyDescriptionData(
            familyDescription.FacadeId,
            familyDescription.FamilyType,
            familyDescription.Name);
    }
}
