/*
 * Makes sure a cache entry exists for every nested instance of the products behind a given list of
 * views. One read connection resolves each view's ModelId to a product, and the instance cache
 * access is asked for an entry per nested instance id. It only requests entries and pushes no data
 * itself.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Синхронизатор кеша отношений продукт продукт для продуктов с иннер инстанстами при смене родительского вью.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductOfProductInstanceCacheSynchronizer : IConcurrentOnOpenDrawingViewCacheSynchronizer
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentCacheAccess<IProductOfProductInstance> _access;

    /// <summary>
    /// Конструктор с внедрением зависимости.
    /// </summary>
    /// <param name="repository">Репозиторий.</param>
    /// <param name="access">Доступ к кэшу.</param>
    public ConcurrentProductOfProductInstanceCacheSynchronizer(
        IConcurrentRepository repository, IConcurrentCacheAccess<IProductOfProductInstance> access)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(access, nameof(access));

        _access = access;
        _repository = repository;
    }

    /// <summary>
    /// Заполняет кеш для списка разрезов.
    /// </summary>
    /// <param name="viewIds">Список идентификаторов.</param>
    public void EnsureCacheCreated(ConstantList<ViewId> viewIds)
    {
        // The list is a struct, so a default ConstantList is rejected here, before any connection
        // is opened.
        Guard.ThrowIf.Argument.IsStructNotInitialized(viewIds.IsValid, nameof(viewIds));

        // A single read connection serves every view in the list and is disposed when the method
        // leaves, including on an exception.
        using var connection = _repository.ReadConnection();
        foreach (var viewId in viewIds)
        {
            // A view whose model id resolves to no product is skipped, and the rest of the list is
            // still processed.
            if (connection.TryGetProduct(viewId.ModelId, out var product))
            {
                foreach (var instance in product.NestedInstances)
                {
                    // Entries are keyed by the untyped instance id, so two views on the same
                    // product request the same ids again.
                    _access.GetOrAddDataCacheEntry(instance.Id.AsUntyped());
                }
            }
        }
    }
}
