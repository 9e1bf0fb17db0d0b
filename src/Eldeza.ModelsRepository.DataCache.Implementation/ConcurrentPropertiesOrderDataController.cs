/*
 * Builds and caches maps from family facade id to field order for products, product views and
 * families, each keyed by the untyped instance id of that object. Reads go through a get-or-add
 * path that computes an order only when the cache has no entry. SynchronizeCacheForProducts
 * refreshes or clears entries that already exist. Product orders come from each family's own
 * PropertiesOrder, while view and family orders come from the priority rules provider.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using static Guard.ThrowIf;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Views;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentPropertiesOrderDataController : IConcurrentPropertiesOrderDataController
    {
        private readonly IConcurrentRepository _repository;
        /// <summary>
        /// This is the store behind every read and write in this class, keyed by an untyped
        /// instance id.
        /// </summary>
        private readonly IConcurrentDataCacheInternal<IPropertiesOrderData> _propertiesOrderDataCache;
        /// <summary>
        /// Only product views and families use this; product orders are built without it.
        /// </summary>
        private readonly IConcurrentFamilyPropertyPriorityRulesProvider _priorityRulesProvider;

        public ConcurrentPropertiesOrderDataController(IConcurrentRepository repository,
            IConcurrentDataCacheInternal<IPropertiesOrderData> propertiesOrderDataCache,
            IConcurrentFamilyPropertyPriorityRulesProvider priorityRulesProvider)
        {
            Argument.IsNull(repository, nameof(repository));
            Argument.IsNull(propertiesOrderDataCache, nameof(propertiesOrderDataCache));
            Argument.IsNull(priorityRulesProvider, nameof(priorityRulesProvider));

            _repository = repository;
            _propertiesOrderDataCache = propertiesOrderDataCache;
            _priorityRulesProvider = priorityRulesProvider;
        }

        /// <summary>
        /// This only refreshes entries that are already cached and never adds one. For ids {A, B,
        /// C}: A is cached and not deprecated, so a recomputed order is pushed. B is cached but
        /// deprecated, so its entry is cleared. C is missing from the repository or the cache, so
        /// it is skipped.
        /// </summary>
        public void SynchronizeCacheForProducts(ReadOnlySet<ModelId> productIds)
        {
            Argument.IsStructNotInitialized(productIds.IsValid, nameof(productIds));

            // One read connection serves the whole loop and is disposed when it ends.
            using (var repositoryRead = _repository.ReadConnection())
            {
                foreach (var productId in productIds)
                {
                    if (repositoryRead.TryGetProduct(productId, out var product))
                    {
                        if (_propertiesOrderDataCache.ContainsDataEntry(product.Id.AsUntyped()))
                        {
                            if (!product.Deprecated)
                            {
                                _propertiesOrderDataCache.PushData(product.Id.AsUntyped(), new PropertiesOrderData(ResolveOrder(product)));
                            }
                            else
                            {
                                _propertiesOrderDataCache.ClearData(product.Id.AsUntyped());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A product instance uses its product's id, so an instance and its product share one
        /// entry. A view gets its own entry under the view id. Any other composition returns false
        /// with a null entry. The first matching branch wins when an object fits more than one
        /// interface.
        /// </summary>
        public bool TryGetOrAdd(IReadOnlyFamilyComposition familyComposition,
            [MaybeNullWhen(false)] out IDataCacheEntry<IPropertiesOrderData> orderEntry)
        {
            Argument.IsNull(familyComposition, nameof(familyComposition));

            if (familyComposition is IReadOnlyProduct product)
            {
                // The lambda defers ResolveOrder until a cache miss, so a hit costs no rebuild.
                orderEntry = GetOrAddInternal(product.Id.AsUntyped(), () => ResolveOrder(product));
                return true;
            }
            else if (familyComposition is IReadOnlyProductInstance productInstance)
            {
                orderEntry = GetOrAddInternal(productInstance.Product.Id.AsUntyped(), () => ResolveOrder(productInstance.Product));
                return true;
            }
            else if (familyComposition is IReadOnlyProductView productView)
            {
                orderEntry = GetOrAddInternal(productView.Id.AsUntyped(), () => ResolveOrder(productView));
                return true;
            }

            orderEntry = null;
            return false;
        }

        /// <summary>
        /// A family entry holds a single pair: the family's facade id mapped to its priority order
        /// from the rules provider.
        /// </summary>
        public IDataCacheEntry<IPropertiesOrderData> GetOrAdd(IReadOnlyFamily family)
        {
            Argument.IsNull(family, nameof(family));

            return GetOrAddInternal(family.Id.AsUntyped(), () =>
                ConstantDictionary.Create((family.FamilyDescription.FacadeId, ResolveOrder(family).AsReadOnly())));
        }

        /// <summary>
        /// On a hit the stored entry is returned without recomputing. On a miss getOrder runs once,
        /// its result is pushed, and the entry returned by PushData goes back to the caller.
        /// </summary>
        private IDataCacheEntry<IPropertiesOrderData> GetOrAddInternal(InstanceId entryId,
            Func<ConstantDictionary<FamilyFacadeId, IReadOnlyDictionary<DataValueFieldId, int>>> getOrder)
        {
            if (!_propertiesOrderDataCache.TryGetCacheEntry(entryId, out var orderEntry))
            {
                orderEntry = _propertiesOrderDataCache.PushData(entryId,
                    new PropertiesOrderData(getOrder()));
            }

            return orderEntry;
        }

        private ConstantDictionary<FamilyFacadeId, IReadOnlyDictionary<DataValueFieldId, int>> ResolveOrder(
            IReadOnlyProduct product)
        {
            // Only families whose description is IsSingleFamily contribute. The indexer assignment
            // lets a later family with the same facade id replace an earlier one, and with no such
            // family the result is empty.
            var builder = ConstantDictionary.CreateBuilder<FamilyFacadeId, IReadOnlyDictionary<DataValueFieldId, int>>(0);

            foreach (var family in product.Families.Where(f => f.FamilyDescription.IsSingleFamily))
            {
                builder[family.FamilyDescription.FacadeId] = family.PropertiesOrder;
            }

            return builder.MoveToConstant();
        }

        private ConstantDictionary<FamilyFacadeId, IReadOnlyDictionary<DataValueFieldId, int>> ResolveOrder(
            IReadOnlyProductView productView)
        {
            var builder = ConstantDictionary.CreateBuilder<FamilyFacadeId, IReadOnlyDictionary<DataValueFieldId, int>>(0);

            foreach (var family in productView.Families.Where(f => f.FamilyDescription.IsSingleFamily))
            {
                var familyId = family.FamilyDescription.FacadeId;
                // Unlike the product overload, this order comes from the priority rules, not from
                // the family's PropertiesOrder.
                builder[familyId] = _priorityRulesProvider.GetPriorityOrder(familyId).AsReadOnly();
            }

            return builder.MoveToConstant();
        }

        /// <summary>
        /// This returns the bare field order; GetOrAdd wraps it under the facade id.
        /// </summary>
        private ConstantDictionary<DataValueFieldId, int> ResolveOrder(IReadOnlyFamily family)
        {
            return _priorityRulesProvider.GetPriorityOrder(family.FamilyDescription.FacadeId);
        }
    }
}
