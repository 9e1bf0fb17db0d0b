/*
 * Resolves a conflict by setting the opened flag of an instance value field.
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
internal sealed class SetInstanceValueOpenedResolver : IMergeConflictResolver<SetInstanceValueOpenedResolutionData>
{
	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, SetInstanceValueOpenedResolutionData resolutionData)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// Only the field id and the flag are passed, with no owner id, unlike the other
		// field-level writes in these resolvers.
		repositoryAccess.DataAccess.WriteAccess().SetInstanceValueOpened(resolutionData.FieldId, resolutionData.IsOpen);
	}
}
