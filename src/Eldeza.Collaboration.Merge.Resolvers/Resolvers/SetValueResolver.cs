/*
 * Resolves a conflict by writing a field value of an owner through a setter chosen by the value's
 * type.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Collaboration.Merge.Resolvers.Utilities.SetValue;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class SetValueResolver : IMergeConflictResolver<SetValueResolutionData>
{
	/// <summary>
	/// Maps a value type to the setter that writes values of that type.
	/// </summary>
	private readonly IConcurrentValueSetterProvider _setterProvider;

	public SetValueResolver(IConcurrentValueSetterProvider setterProvider)
	{
		ThrowIf.Argument.IsNull(setterProvider, nameof(setterProvider));

		_setterProvider = setterProvider;
	}

	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, SetValueResolutionData resolutionData)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// Unlike the instance value resolver, this passes OwnerId as well, so the target is the
		// field on that particular owner.
		_setterProvider.GetSetter(resolutionData.ValueType).Set(repositoryAccess.DataAccess.WriteAccess(), resolutionData.OwnerId, resolutionData.FieldId, resolutionData.Value);
	}
}
