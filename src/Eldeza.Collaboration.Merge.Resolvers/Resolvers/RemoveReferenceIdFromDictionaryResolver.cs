/*
 * Resolves a conflict by removing one key's entry from a dictionary field, through a setter chosen
 * by the key's type.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Collaboration.Merge.Resolvers.Utilities.SetReferenceIdToDictionary;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class RemoveReferenceIdFromDictionaryResolver : IMergeConflictResolver<RemoveReferenceIdFromDictionaryResolutionData>
{
	/// <summary>
	/// Gives one setter per key type; the same provider type also serves the resolver that sets
	/// dictionary entries.
	/// </summary>
	private readonly IConcurrentReferenceIdToDictionarySetterProvider _setterProvider;

	public RemoveReferenceIdFromDictionaryResolver(IConcurrentReferenceIdToDictionarySetterProvider setterProvider)
	{
		// Fails construction when the dependency is missing, so Resolve never meets a null
		// provider.
		ThrowIf.Argument.IsNull(setterProvider, nameof(setterProvider));

		_setterProvider = setterProvider;
	}

	public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, RemoveReferenceIdFromDictionaryResolutionData resolutionData)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// The setter is chosen by KeyType and then given the write access, owner, field and key.
		// No referenced id is passed, since removal needs only the key.
		_setterProvider.GetSetter(resolutionData.KeyType).Remove(repositoryAccess.DataAccess.WriteAccess(), resolutionData.OwnerId, resolutionData.FieldId, resolutionData.Key);
	}
}
