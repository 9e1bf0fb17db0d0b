/*
 * Resolves a conflict by keeping one family of a view out of a set of families and removing the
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
internal sealed class RemoveSameViewFamiliesExceptOneResolver : IMergeConflictResolver<RemoveSameViewFamiliesExceptOneResolutionData>
{
	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveSameViewFamiliesExceptOneResolutionData resolutionData)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// Unlike the product variant, this call also passes ViewId, so the exclusivity is restored
		// within that one view.
		FamilyRemover.RestoreViewFamilyExclusivity(repositoryAccess.RepositoryAccess, resolutionData.ViewId, resolutionData.AllFamilies, resolutionData.FamilyToKeep);
	}
}
