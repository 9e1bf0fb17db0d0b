/*
 * Resolves a conflict by setting a single reference field of an owner to a referenced id.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class SetReferenceIdResolver : IMergeConflictResolver<SetReferenceIdResolutionData>
{
	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, SetReferenceIdResolutionData resolutionData)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// One direct write on the data access; there is no setter lookup, since a reference id
		// needs no type-specific handling here.
		repositoryAccess.DataAccess.WriteAccess().SetReferenceId(resolutionData.OwnerId, resolutionData.FieldId, resolutionData.ReferencedId);
	}
}
