/*
 * Resolves a conflict by removing one family from one view, through FamilyRemover.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Collaboration.Merge.Resolvers.Utilities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class RemoveViewFamilyResolver : IMergeConflictResolver<RemoveViewFamilyResolutionData>
{
	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveViewFamilyResolutionData resolutionData)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// The view and family ids are passed as given; whether the pair exists is left to
		// RemoveViewFamily.
		FamilyRemover.RemoveViewFamily(repositoryAccess.RepositoryAccess, resolutionData.ViewId, resolutionData.FamilyId);
	}
}
