/*
 * Resolves a conflict by writing an instance value through a setter chosen by the value's type.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Collaboration.Merge.Resolvers.Utilities.SetInstanceValue;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class SetInstanceValueResolver : IMergeConflictResolver<SetInstanceValueResolutionData>
{
	/// <summary>
	/// Maps a value type to the setter that writes instance values of that type.
	/// </summary>
	private readonly IConcurrentInstanceValueSetterProvider _setterProvider;

	public SetInstanceValueResolver(IConcurrentInstanceValueSetterProvider setterProvider)
	{
		ThrowIf.Argument.IsNull(setterProvider, nameof(setterProvider));

		_setterProvider = setterProvider;
	}

	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, SetInstanceValueResolutionData resolutionData)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// The setter is picked by ValueType, then given the field and value. No owner id goes in,
		// so the field id alone identifies the target.
		_setterProvider.GetSetter(resolutionData.ValueType).Set(repositoryAccess.DataAccess.WriteAccess(), resolutionData.FieldId, resolutionData.Value);
	}
}
