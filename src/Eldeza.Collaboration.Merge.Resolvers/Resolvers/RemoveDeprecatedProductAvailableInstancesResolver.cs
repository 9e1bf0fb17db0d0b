/*
 * Resolves the conflict by removing each available product instance listed in the resolution data
 * from the repository, one TryRemoveAvailableProductInstance call per instance, in list order.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class
    RemoveDeprecatedProductAvailableInstancesResolver
        : IMergeConflictResolver<RemoveDeprecatedProductAvailableInstancesResolutionData>
{
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess,
        RemoveDeprecatedProductAvailableInstancesResolutionData resolutionData)
    {
        // The data is checked first, so a call with both arguments null fails on resolutionData.
        Guard.ThrowIf.Argument.IsNull(resolutionData);
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);

        foreach (var instance in resolutionData.Instances)
        {
            // Try variant, so instances already removed are presumably ignored; an empty list does
            // nothing.
            repositoryAccess.RepositoryAccess.TryRemoveAvailableProductInstance(instance);
        }
    }
}
