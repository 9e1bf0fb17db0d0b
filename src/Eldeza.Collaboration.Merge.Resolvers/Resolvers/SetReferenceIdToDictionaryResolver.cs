/*
 * Resolves a conflict by setting one dictionary entry to a referenced id, through a setter chosen
 * by the key's type.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Collaboration.Merge.Resolvers.Utilities.SetReferenceIdToDictionary;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class SetReferenceIdToDictionaryResolver : IMergeConflictResolver<SetReferenceIdToDictionaryResolutionData>
{
	/// <summary>
	/// The same provider type as the dictionary removal resolver, so setting and removing entries
	/// go through matching per-key-type setters.
	/// </summary>
	private readonly IConcurrentReferenceIdToDictionarySetterProvider _setterProvider;

	public SetReferenceIdToDictionaryResolver(IConcurrentReferenceIdToDictionarySetterProvider setterProvider)
	{
		ThrowIf.Argument.IsNull(setterProvider, nameof(setterProvider));

		_setterProvider = setterProvider;
	}

	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, SetReferenceIdToDictionaryResolutionData resolutionData)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// The call takes five arguments: write access, owner, field, key and referenced id. The
		// key type picks the setter, and the referenced id becomes the entry's value.
		_setterProvider.GetSetter(resolutionData.KeyType).Set(repositoryAccess.DataAccess.WriteAccess(), resolutionData.OwnerId, resolutionData.FieldId, resolutionData.Key, resolutionData.ReferencedId);
	}
}
