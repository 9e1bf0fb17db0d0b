/*
 * Keeps one cache entry, keyed by the server repository id, that holds the ids of the repository's
 * deprecated products. The constructor seeds the entry from a read connection. After that, each
 * batch of model operation events from the repository data provider rereads the list and does one
 * of four things: pushes a new entry, updates the existing one, clears it, or leaves it alone when
 * nothing changed. An empty list never creates an entry, and it clears an entry that already
 * exists.
 */
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentDeprecatedProductsCacheController :
		IConcurrentEventSubscriber<
			IRepositoryDataProvider,
			ModelOperationEventArgs,
			IPublicationByTimerStrategy,
			IAnyThreadExecutorStrategy>
	{
		private readonly IConcurrentDataCacheInternal<DeprecatedProductsData> _deprecatedProductsDataCache;
		private readonly IConcurrentRepository _repository;
		/// <summary>
		/// Read once at construction, this is the only key the controller ever uses in the cache.
		/// </summary>
		private readonly InstanceId _serverRepositoryId;

		public ConcurrentDeprecatedProductsCacheController(
			IConcurrentDataCacheInternal<DeprecatedProductsData> deprecatedProductsDataCache,
			IConcurrentServerRepository serverRepository,
			IConcurrentRepository repository)
		{
			Guard.ThrowIf.Argument.IsNull(serverRepository, nameof(serverRepository));
			Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
			Guard.ThrowIf.Argument.IsNull(deprecatedProductsDataCache, nameof(deprecatedProductsDataCache));

			_deprecatedProductsDataCache = deprecatedProductsDataCache;
			_repository = repository;
			_serverRepositoryId = serverRepository.RepositoryId;

			// Because the cache is seeded here, the first event batch finds an entry whenever
			// deprecated products already existed.
			InitializeCacheByDeprecatedProducts();
		}

		/// <summary>
		/// The event pack contents are not read; every batch triggers a full reread of the deprecated
		/// products, compared by order-sensitive sequence equality.
		/// </summary>
		public Task OnRaise(EventPack<ModelOperationEventArgs> pack)
		{
			using var readConnection = _repository.ReadConnection();

			var products = readConnection.GetProducts(ObjectAccessStrategy.Deprecated);
			var deprecatedProductIds = products.ToConstantList(product => product.Id);

			// When there is no entry yet, a non-empty list creates one and an empty list leaves
			// the cache untouched.
			if (!_deprecatedProductsDataCache.TryGetCacheEntry(_serverRepositoryId, out var entry))
			{
				PushDataIfNeeded(deprecatedProductIds);
				return Task.CompletedTask;
			}

			// An entry whose data cannot be read also falls through to an update. Example: if the
			// cache holds [A, B] and the reread gives [B, A], the sequences differ and the data is
			// replaced.
			if (entry.TryGetData(out var data) && data.DeprecatedProductIds.SequenceEqual(deprecatedProductIds))
			{
				return Task.CompletedTask;
			}

			UpdateDataIfNeeded(deprecatedProductIds, entry);
			return Task.CompletedTask;
		}

		private void PushDataIfNeeded(ConstantList<ProductId> deprecatedProductIds)
		{
			if (deprecatedProductIds.Count == 0)
			{
				return;
			}

			_deprecatedProductsDataCache.PushData(_serverRepositoryId, new DeprecatedProductsData(deprecatedProductIds));
		}

		private void UpdateDataIfNeeded(ConstantList<ProductId> deprecatedProductIds, IDataCacheEntry<DeprecatedProductsData> entry)
		{
			// An empty list clears the entry, and no update follows.
			if (deprecatedProductIds.Count == 0)
			{
				_deprecatedProductsDataCache.ClearData(entry);
				return;
			}

			// Otherwise the existing entry receives a new data object built from the reread ids.
			_deprecatedProductsDataCache.UpdateData(entry, new DeprecatedProductsData(deprecatedProductIds));
		}

		private void InitializeCacheByDeprecatedProducts()
		{
			using var readConnection = _repository.ReadConnection();

			var products = readConnection.GetProducts(ObjectAccessStrategy.Deprecated);

			// This applies the same empty-list rule as PushDataIfNeeded, checked before the
			// products are projected to ids.
			if (products.Count == 0)
			{
				return;
			}

			var deprecatedProductIds = products.ToConstantList(product => product.Id);

			_deprecatedProductsDataCache.PushData(_serverRepositoryId, new DeprecatedProductsData(deprecatedProductIds));
		}
	}
}
