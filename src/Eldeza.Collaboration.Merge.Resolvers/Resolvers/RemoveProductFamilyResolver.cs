/*
 * Resolves a conflict by removing one product family from the repository through the shared
 * FamilyRemover helper.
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
internal sealed class RemoveProductFamilyResolver : IMergeConflictResolver<RemoveProductFamilyResolutionData>
{
	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveProductFamilyResolutionData resolutionData)
	{
		// resolutionData is checked first, so when both arguments are null the error names
		// resolutionData.
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// Uses the RepositoryAccess inside the merge write access, not the DataAccess that the
		// field-level resolvers write through.
		FamilyRemover.RemoveProductFamily(repositoryAccess.RepositoryAccess, resolutionData.FamilyId);
	}
}
