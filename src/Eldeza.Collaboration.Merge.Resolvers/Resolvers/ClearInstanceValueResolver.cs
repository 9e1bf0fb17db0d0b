/*
 * Resolves a conflict by clearing an instance value through the data write access of the merge
 * repository.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class
    ClearInstanceValueResolver
        : IMergeConflictResolver<ClearInstanceValueResolutionData>
{
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, ClearInstanceValueResolutionData resolutionData)
    {
        Guard.ThrowIf.Argument.IsNull(resolutionData);
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);

        // Only the field id from the resolution data is used. No owner id is passed, so the field
        // id alone selects the value to clear.
        repositoryAccess
            .DataAccess
            .WriteAccess()
            .ClearInstanceValue(resolutionData.FieldId);
    }
}
