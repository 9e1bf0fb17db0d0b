/*
 * Hands out cache entries of family facade data and keeps custom family data in line with the
 * repository. Custom family descriptions are keyed by their own id. Predefined ones get a random
 * id, generated once per facade id and kept for this controller's lifetime. Entries are created
 * only on a cache miss, and SynchronizeData rebuilds or clears entries for a given set of custom
 * family ids.
 */
using System.Collections.Concurrent;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils;

using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentFamilyFacadeDataController : IConcurrentFamilyFacadeDataController,
		IConcurrentCustomFamilyDataController
	{
		private readonly IConcurrentRepository _repository;
		private readonly IConcurrentDataCacheInternal<IFamilyFacadeData> _facadeDataCache;
		private readonly IConcurrentFamilyFacadeDataCreator _familyFacadeDataCreator;
		/// <summary>
		/// Remembered synthetic ids for predefined families, so repeated requests for the same
		/// facade reach the same cache entry.
		/// </summary>
		private readonly ConcurrentDictionary<FamilyFacadeId, InstanceId> _familyIdCache =
			new ConcurrentDictionary<FamilyFacadeId, InstanceId>();

		public ConcurrentFamilyFacadeDataController(
			IConcurrentRepository repository,
			IConcurrentDataCacheInternal<IFamilyFacadeData> facadeDataCache,
			IConcurrentFamilyFacadeDataCreator familyFacadeDataCreator)
		{
			Guard.ThrowIf.Argument.IsNull(familyFacadeDataCreator, nameof(familyFacadeDataCreator));
			Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
			Guard.ThrowIf.Argument.IsNull(facadeDataCache, nameof(facadeDataCache));

			_repository = repository;
			_facadeDataCache = facadeDataCache;
			_familyFacadeDataCreator = familyFacadeDataCreator;
		}

		public IDataCacheEntry<IFamilyFacadeData> GetOrAddDataCacheEntry(IFamilyDescription optionDescription)
		{
			Guard.ThrowIf.Argument.IsNull(optionDescription, nameof(optionDescription));

			var id = GetOrCreateFamilyId(optionDescription);

			if (_facadeDataCache.TryGetCacheEntry(id, out var entry))
			{
				return entry;
			}

			// The creator runs only on a cache miss; a hit returns the existing entry with its
			// current data.
			var familyFacadeData = _familyFacadeDataCreator.CreateFamilyData(optionDescription);

			return _facadeDataCache.PushData(id, familyFacadeData);
		}

		public IDataCacheEntry<IFamilyFacadeData> GetOrAddDataCacheEntry(InstanceId id, IFamilyFacadeData facadeData)
		{
			Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));

			// If an entry already exists, it is returned and the supplied facadeData is dropped.
			if (_facadeDataCache.TryGetCacheEntry(id, out var entry))
			{
				return entry;
			}

			return _facadeDataCache.PushData(id, facadeData);
		}

		public void SynchronizeData(ConstantSet<InstanceId> customFamilyDescriptionIds)
		{
			// A set whose IsValid is false is rejected before any repository access.
			Guard.ThrowIf.Argument.IsStructNotInitialized(customFamilyDescriptionIds.IsValid,
				nameof(customFamilyDescriptionIds));

			using var readConnection = _repository.ReadConnection();
			foreach (var familyId in customFamilyDescriptionIds)
			{
				// The lookup uses the model id part of each id. A found description gets freshly
				// created data pushed under its own id. For a missing one, the precondition fails
				// if the id names a predefined family; otherwise its entry is cleared.
				if (readConnection.TryGetCustomFamilyDescription(familyId.DataObjectId.ModelId,
					out var customFamilyDescription))
				{
					_facadeDataCache.PushData(customFamilyDescription.Id,
						_familyFacadeDataCreator.CreateFamilyData(customFamilyDescription));
				}
				else
				{
					Guard.ThrowIf.Precondition.Failed(
						!readConnection.TryGetPredefinedFamily(new FamilyId(familyId), out _),
						$"Family with id {familyId} is Predefined Family");

					_facadeDataCache.ClearData(familyId);
				}
			}
		}

		private InstanceId GetOrCreateFamilyId(IFamilyDescription familyDescription)
		{
			switch (familyDescription)
			{
				case IReadOnlyCustomFamilyDescription customFamilyDescription:
					return customFamilyDescription.Id;
				case IPredefinedFamilyDescription _:
					// Each new facade id gets a fresh model id and object id from new GUIDs.
					// GetOrAdd keeps one value per facade id, so all later calls return that same
					// id.
					return _familyIdCache.GetOrAdd(familyDescription.FacadeId,
						_ => new InstanceId(new RepositoryObjectId(
							new ModelId(System.Guid.NewGuid()),
							new ModelObjectId(System.Guid.NewGuid()))));
				default:
					// Any description that is neither custom nor predefined throws
					// ArgumentOutOfRangeException.
					throw new System.ArgumentOutOfRangeException(nameof(familyDescription), familyDescription, null);
			}
		}
	}
}
