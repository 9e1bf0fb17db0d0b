/*
 * Resolves a conflict by keeping one product family out of a set of families and removing the
 * others, through FamilyRemover.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Collaboration.Merge.Resolvers.Utilities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class RemoveSameProductFamiliesExceptOneResolver : IMergeConflictResolver<RemoveSameProductFamiliesExceptOneResolutionData>
{
	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveSameProductFamiliesExceptOneResolutionData resolutionData)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// Passes every family together with the one to keep; which ones get removed is decided
		// inside RestoreProductFamilyExclusivity, not here.
		FamilyRemover.RestoreProductFamilyExclusivity(repositoryAccess.RepositoryAccess, resolutionData.AllFamilies, resolutionData.FamilyToKeep);
	}
}
