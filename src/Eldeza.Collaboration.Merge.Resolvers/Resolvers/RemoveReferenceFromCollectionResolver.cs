/*
 * Resolves a conflict by removing a single referenced id from a collection field of one owner.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class RemoveReferenceFromCollectionResolver : IMergeConflictResolver<RemoveReferenceFromCollectionResolutionData>
{
	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveReferenceFromCollectionResolutionData resolutionData)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// Owner, field and referenced id together pick out the entry to remove. All three come
		// straight from the resolution data, with no lookup or check here.
		repositoryAccess.DataAccess.WriteAccess().RemoveReferenceIdFromCollectionField(resolutionData.OwnerId, resolutionData.FieldId, resolutionData.ReferencedId);
	}
}
