/*
 * Keeps the current drawing-template state of views and of template products in two concurrent
 * dictionaries, and asks an updater to rebuild cached drawing data for the views whose template
 * input changed. The public On/Forget methods store or drop one state and then update the whole of
 * each affected view. The event handlers map a pack of changes to affected views. Changed template
 * families, template cache entries and product cache entries cause whole-view updates. Instance
 * cache changes go through a collector, which gathers the changed and formula-dependent product
 * instances per product so that only those instances are updated. Every update call gets a
 * provider built from three delegates that read the dictionaries and caches of this instance, so
 * the updater sees the state that holds at read time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Eldeza.CollectionsObjectPools;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ProductInstanceByFormulaDependency;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.Constant.List;
using static Prisarix.Collections.WriteProtected.Extensions.StructEnumerableToCollectionExtensions;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Extensions;
using ViewDesignTemplate = Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    /// <summary>
    /// The container attribute ties one instance to each lifetime scope matching
    /// IProjectLifetimeTag, so every caller in that scope shares the dictionaries below.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentDrawingDataByDwgViewTemplateCacheController :
        IConcurrentDrawingDataByDwgViewTemplateCacheController,
        IConcurrentEventSubscriber<IProductView, InstancePropertyChangedEventArgs,
            IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<Families.IFamily, InstancePropertyChangedEventArgs,
            IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<ViewDesignTemplate>, TopLevelDataCacheChangedEventArgs,
            IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IInstanceWithEveryFamily>, AnyLevelDataCacheChangedEventArgs,
            IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IProductWithEveryFamily>, TopLevelDataCacheChangedEventArgs,
            IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentOnOpenDrawingViewCacheSynchronizer
    {
        /// <summary>
        /// Views that currently have a dwg template, keyed by view. Handlers enumerate it to find
        /// the views to update. A ConcurrentDictionary enumerator takes no lock and can see writes
        /// made during the loop.
        /// </summary>
        private readonly ConcurrentDictionary<ViewId, ViewWithCurrentDwgTemplateState>
            _viewWithCurrentDwgTemplateStates = new ConcurrentDictionary<ViewId, ViewWithCurrentDwgTemplateState>();

        /// <summary>
        /// Keyed by the template product's ModelId rather than the full ProductId, so every
        /// ProductId sharing a ModelId reads and overwrites one entry. TryGetDwgViewTemplate and
        /// the family-change filter both read it.
        /// </summary>
        private readonly ConcurrentDictionary<ModelId, DwgTemplateProductState>
            _dwgTemplateProductStates = new ConcurrentDictionary<ModelId, DwgTemplateProductState>();

        /// <summary>
        /// Does the actual cache rebuild. This class only decides which views, or which instances
        /// of a view, to pass to it.
        /// </summary>
        private readonly IConcurrentDrawingDataByDwgViewTemplateCacheUpdater
            _drawingDataByDwgViewTemplateCacheUpdater;

        /// <summary>
        /// Opened only by the instance-level cache handler, to read products and their views.
        /// </summary>
        private readonly IConcurrentRepository _repository;

        /// <summary>
        /// Handed to each collector to expand changed product instances with the instances that
        /// depend on them by formula.
        /// </summary>
        private readonly IConcurrentInstancesDependentOnProductInstanceByFormulaProvider
            _dependentOnProductInstanceProvider;

        /// <summary>
        /// Read through GetOrAddDataCacheEntry and TryGetData, so a lookup can fail when the entry
        /// holds no data yet.
        /// </summary>
        private readonly IConcurrentDataCacheWithCreation<IInstanceWithEveryFamily>
            _instancesWithEveryFamilyCache;

        private readonly IConcurrentDataCacheWithCreation<ViewDesignTemplate>
            _dwgViewTemplateCache;

        /// <summary>
        /// Built once in the constructor around TryGetDwgViewTemplate and reused by every
        /// update-data provider.
        /// </summary>
        private readonly DwgViewTemplateProvider
            _dwgViewTemplateProvider;

        private readonly ViewWithCurrentDwgTemplateStateProvider
            _viewWithCurrentDwgTemplateStateProvider;

        private readonly InstanceWithEveryFamilyProvider
            _instanceWithEveryFamilyProvider;

        /// <summary>
        /// Rejects null dependencies before any field is assigned, then wraps the three Try methods
        /// as providers.
        /// </summary>
        public ConcurrentDrawingDataByDwgViewTemplateCacheController(
            IConcurrentRepository repository,
            IConcurrentDataCacheWithCreation<ViewDesignTemplate> dwgViewTemplateCache,
            IConcurrentDataCacheWithCreation<IInstanceWithEveryFamily> instancesWithEveryFamilyCache,
            IConcurrentInstancesDependentOnProductInstanceByFormulaProvider dependentOnProductInstanceProvider,
            IConcurrentDrawingDataByDwgViewTemplateCacheUpdater drawingDataByDwgViewTemplateCacheUpdater)
        {
            Guard.ThrowIf.Argument.IsNull(drawingDataByDwgViewTemplateCacheUpdater);
            Guard.ThrowIf.Argument.IsNull(dependentOnProductInstanceProvider);
            Guard.ThrowIf.Argument.IsNull(instancesWithEveryFamilyCache);
            Guard.ThrowIf.Argument.IsNull(dwgViewTemplateCache);
            Guard.ThrowIf.Argument.IsNull(repository);

            _repository = repository;
            _dwgViewTemplateCache = dwgViewTemplateCache;
            _instancesWithEveryFamilyCache = instancesWithEveryFamilyCache;
            _dependentOnProductInstanceProvider = dependentOnProductInstanceProvider;
            _drawingDataByDwgViewTemplateCacheUpdater = drawingDataByDwgViewTemplateCacheUpdater;
            // These providers wrap instance methods, so each lookup reads the live dictionaries
            // and caches at call time rather than a copy.
            _dwgViewTemplateProvider = new DwgViewTemplateProvider(TryGetDwgViewTemplate);
            _viewWithCurrentDwgTemplateStateProvider =
                new ViewWithCurrentDwgTemplateStateProvider(TryGetViewWithCurrentDwgTemplateState);
            _instanceWithEveryFamilyProvider = new InstanceWithEveryFamilyProvider(TryGetInstanceWithEveryFamily);
        }

        /// <summary>
        /// Forces creation of cache entries for every listed view, whether or not the view has a
        /// stored template state. The updater finds that out through the provider.
        /// </summary>
        public void EnsureCacheCreated(ConstantList<ViewId> viewIds)
        {
            // Throws when the list struct is default (IsValid is false) instead of iterating it.
            Guard.ThrowIf.Argument.IsStructNotInitialized(viewIds.IsValid);

            foreach (ViewId viewId in viewIds)
            {
                _drawingDataByDwgViewTemplateCacheUpdater
                    .UpdateForWholeViewWithForceCacheEntryCreation(
                        viewId,
                        GetViewWithDwgTemplateUpdateDataProvider());
            }
        }

        public void OnViewWithCurrentDwgTemplateChanged(
            ViewId viewWithCurrentDwgTemplateId,
            ViewWithCurrentDwgTemplateState viewWithCurrentDwgTemplateState)
        {
            Guard.ThrowIf.Argument.IsNull(viewWithCurrentDwgTemplateState);

            // Overwrites any earlier state before the update, so the provider passed to the
            // updater already returns the new state.
            _viewWithCurrentDwgTemplateStates[viewWithCurrentDwgTemplateId] = viewWithCurrentDwgTemplateState;
            UpdateViewWithDwgTemplateProductUsageForWholeView(viewWithCurrentDwgTemplateId);
        }

        public void ForgetViewWithCurrentDwgTemplate(
            ViewId viewWithCurrentDwgTemplateId)
        {
            // Removal comes first so that the following update no longer finds a state for the
            // view. An unknown id is a no-op removal, but the view is still updated.
            _viewWithCurrentDwgTemplateStates.TryRemove(viewWithCurrentDwgTemplateId, out _);
            UpdateViewWithDwgTemplateProductUsageForWholeView(viewWithCurrentDwgTemplateId);
        }

        public void OnDwgTemplateProductChanged(
            ProductId dwgTemplateProductId,
            DwgTemplateProductState dwgTemplateProductState)
        {
            Guard.ThrowIf.Argument.IsNull(dwgTemplateProductState);

            // Only the ModelId is stored. The update then covers every view whose stored state
            // points at a template with that ModelId.
            _dwgTemplateProductStates[dwgTemplateProductId.ModelId] = dwgTemplateProductState;
            UpdateViewsAffectedByDwgTemplateProduct(dwgTemplateProductId.ModelId);
        }

        public void ForgetDwgTemplateProduct(
            ProductId dwgTemplateProductId)
        {
            // The views are updated even when no state was stored, because they may still
            // reference this template.
            _dwgTemplateProductStates.TryRemove(dwgTemplateProductId.ModelId, out _);
            UpdateViewsAffectedByDwgTemplateProduct(dwgTemplateProductId.ModelId);
        }

        /// <summary>
        /// Scans every known template state and refreshes the views of each template that
        /// references the changed leader template. For example, if templates A and B both reference
        /// leader L, the views of A are updated and then the views of B, once per template.
        /// </summary>
        public void OnLeaderTemplateProductChanged(ModelId leaderTemplateProductId)
        {
            foreach ((ModelId modelId, DwgTemplateProductState dwgTemplateProductState) in
                     _dwgTemplateProductStates)
            {
                if (dwgTemplateProductState
                    .TemplateLeaderReferences
                    .Any(reference => reference.TemplateLeaderId.DataObjectId.ModelId == leaderTemplateProductId))
                {
                    UpdateViewsAffectedByDwgTemplateProduct(modelId);
                }
            }
        }

        /// <summary>
        /// Shared body of the two InstancePropertyChanged handlers. Each changed family is mapped
        /// to the ModelId of its top instance's product. The product is kept only if it has a
        /// stored template state and the predicate accepts the family. The pooled set drops
        /// duplicates, so many events on one template cause a single pass over the views. The work
        /// runs synchronously, and the pooled set goes back to its pool when the method exits.
        /// </summary>
        private Task UpdateAffectedViewsIfChangedFamiliesAreFromDwgTemplateView(
            EventPack<InstancePropertyChangedEventArgs> propertyChangedEvents,
            Func<FamilyId, DwgTemplateProductState, bool> isFamilyFromDwgTemplateView)
        {
            using PooledObjectHandler<HashSet<ModelId>> affectedProductsHandler =
                HashSetPool<ModelId>.Instance.GetHandler(out HashSet<ModelId> affectedProducts);

            foreach (EventMessage<InstancePropertyChangedEventArgs> message in propertyChangedEvents.ToReadOnly())
            {
                FamilyId familyId = message.EventArgs.FieldId.FamilyId;
                ModelId dwgTemplateProductId = familyId.ProductOfTopInstance();
                // Products without a stored state are skipped before the predicate runs, so the
                // predicate always receives a non-null state.
                if (_dwgTemplateProductStates.TryGetValue(dwgTemplateProductId, out DwgTemplateProductState state) &&
                    isFamilyFromDwgTemplateView(familyId, state))
                {
                    affectedProducts.Add(dwgTemplateProductId);
                }
            }

            UpdateViewsAffectedByDwgTemplateProducts(affectedProducts);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Product-view property changes count only when the family is one of the template's
        /// leaders or graphic symbols.
        /// </summary>
        Task IConcurrentEventSubscriber<IProductView, InstancePropertyChangedEventArgs,
                IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
            .OnRaise(EventPack<InstancePropertyChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);

            return UpdateAffectedViewsIfChangedFamiliesAreFromDwgTemplateView(
                pack,
                (familyId, dwgTemplateProductState)
                    => dwgTemplateProductState.LeaderIds.Contains(familyId) ||
                       dwgTemplateProductState.GraphicSymbolIds.Contains(familyId));
        }

        Task IConcurrentEventSubscriber<Families.IFamily,
                InstancePropertyChangedEventArgs,
                IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
            .OnRaise(EventPack<InstancePropertyChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);

            // Families react only when they are families placed by a view template. The template state
            // is not checked here, only that the product is a known template.
            return UpdateAffectedViewsIfChangedFamiliesAreFromDwgTemplateView(
                pack,
                (familyId, _)
                    => FamilyByTemplateIdProvider.GetTemplateKind(familyId) == FamilyByTemplateKind.ByViewTemplate);
        }

        /// <summary>
        /// Collects the ModelIds of the template entries that changed. The set drops duplicates.
        /// Then it refreshes every view whose template product has one of them. It does not require
        /// a stored template product state.
        /// </summary>
        Task IConcurrentEventSubscriber<DataCache.IDataCacheEntry<ViewDesignTemplate>,
                TopLevelDataCacheChangedEventArgs,
                IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
            .OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);

            ConstantSet<ModelId> changedTemplateProductIds =
                pack.ToConstantSet(p => p.EventArgs.InstanceId.DataObjectId.ModelId);
            UpdateViewsAffectedByDwgTemplateProducts(changedTemplateProductIds);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles instance-level cache changes with partial updates. It collects the distinct top
        /// products, then reads all of them through one connection. For each product, the collector
        /// adds the product's views that have a template state, plus the changed and
        /// formula-dependent instances. After the connection is closed, each collected view is
        /// updated with the instance set of its product.
        /// </summary>
        Task
            IConcurrentEventSubscriber<IDataCacheEntry<IInstanceWithEveryFamily>, AnyLevelDataCacheChangedEventArgs,
                IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
            .OnRaise(
                EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);

            var productInstanceIdsToSynchronize = new ProductInstanceIdsToSynchronizeCollector(
                _dependentOnProductInstanceProvider);

            ConstantSet<ModelId> changedProductIds = pack
                .ToReadOnly()
                .Select(message => message.EventArgs.InstanceId.TopObjectId.ModelId)
                .ToConstantSet();
            // The connection is disposed before the updater runs, so the updates happen outside
            // this read.
            using (IRepositoryReadConnection connection = _repository.ReadConnection(true))
            {
                foreach (ModelId modelId in changedProductIds)
                {
                    // This is lazily evaluated and scans the whole pack again for each product,
                    // keeping only the instances whose top object belongs to that product.
                    IEnumerable<ProductInstanceId> changedProductInstanceIds =
                        pack
                            .AsEnumerable()
                            .Select(message =>
                            {
                                InstanceId instanceId = message.EventArgs.InstanceId;
                                return new ProductInstanceId(instanceId);
                            })
                            .Where(id => id.TopObjectId.ModelId == modelId);

                    // changedProductIds is a set, so each product reaches the collector once and
                    // its views are not added twice.
                    productInstanceIdsToSynchronize.AppendChangedAndDependentProductInstances(
                        connection, modelId, changedProductInstanceIds, _viewWithCurrentDwgTemplateStates);
                }
            }

            // The collector can be turned into its result only once. A second MoveToConstant
            // throws.
            ProductInstancesAndViewsToSynchronize target = productInstanceIdsToSynchronize.MoveToConstant();
            foreach (ViewId viewId in target.Views)
            {
                // A view is collected only together with a non-null instance builder for the
                // product it was found under. This lookup relies on the view's ModelId being that
                // product.
                UpdateViewWithDwgTemplateProductUsageForSomeInstances(viewId,
                    target.ProductInstanceIds[viewId.ModelId]);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Product-level cache changes refresh whole views that belong to a changed product,
        /// matched on the view's own ModelId. The other template handlers match on the template
        /// product's ModelId.
        /// </summary>
        Task
            IConcurrentEventSubscriber<IDataCacheEntry<IProductWithEveryFamily>, TopLevelDataCacheChangedEventArgs,
                IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
            .OnRaise(
                EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);

            using PooledObjectHandler<HashSet<ModelId>> affectedProductsHandler =
                HashSetPool<ModelId>.Instance.GetHandler(out HashSet<ModelId> affectedProducts);
            // Reserves room for one id per message. Duplicates then collapse in the set.
            affectedProducts.EnsureCapacity(pack.Count);
            affectedProducts.AddRange(
                pack.Select(message => message.EventArgs.InstanceId.DataObjectId.ModelId));

            foreach ((ViewId viewId, ViewWithCurrentDwgTemplateState _) in
                _viewWithCurrentDwgTemplateStates)
            {
                if (affectedProducts.Contains(viewId.ModelId))
                {
                    UpdateViewWithDwgTemplateProductUsageForWholeView(viewId);
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Matches on the template product each view currently uses, not on the view's own product.
        /// </summary>
        private void UpdateViewsAffectedByDwgTemplateProducts(ReadOnlySet<ModelId> affectedProducts)
        {
            foreach ((ViewId viewId, ViewWithCurrentDwgTemplateState stateWithDwgTemplateProduct) in
                _viewWithCurrentDwgTemplateStates)
            {
                if (affectedProducts
                        .Contains(stateWithDwgTemplateProduct
                            .DwgTemplateProductId.ModelId))
                {
                    UpdateViewWithDwgTemplateProductUsageForWholeView(viewId);
                }
            }
        }

        /// <summary>
        /// Single-product form of the method above, used by the On/Forget methods and by leader
        /// changes.
        /// </summary>
        private void UpdateViewsAffectedByDwgTemplateProduct(ModelId dwgTemplateProductId)
        {
            foreach ((ViewId viewId, ViewWithCurrentDwgTemplateState stateWithDwgTemplateProduct) in
                _viewWithCurrentDwgTemplateStates)
            {
                if (stateWithDwgTemplateProduct.DwgTemplateProductId.ModelId.Equals(dwgTemplateProductId))
                {
                    UpdateViewWithDwgTemplateProductUsageForWholeView(viewId);
                }
            }
        }

        /// <summary>
        /// Builds a fresh provider for each call, but every provider shares the same three
        /// delegates.
        /// </summary>
        private void UpdateViewWithDwgTemplateProductUsageForWholeView(ViewId viewId)
        {
            _drawingDataByDwgViewTemplateCacheUpdater
                .UpdateForWholeView(viewId, GetViewWithDwgTemplateUpdateDataProvider());
        }

        /// <summary>
        /// Limits the rebuild to the given product instances instead of the whole view.
        /// </summary>
        private void UpdateViewWithDwgTemplateProductUsageForSomeInstances(
            ViewId viewWithCurrentDwgTemplateId,
            ConstantSet<ProductInstanceId> targetProductInstanceIds)
        {
            _drawingDataByDwgViewTemplateCacheUpdater
                .UpdateForChangedInstances(
                    viewWithCurrentDwgTemplateId,
                    GetViewWithDwgTemplateUpdateDataProvider(),
                    targetProductInstanceIds);
        }

        private DataForViewWithDwgTemplateUpdateProvider GetViewWithDwgTemplateUpdateDataProvider()
        {
            return new DataForViewWithDwgTemplateUpdateProvider(
                _dwgViewTemplateProvider,
                _viewWithCurrentDwgTemplateStateProvider,
                _instanceWithEveryFamilyProvider);
        }

        private bool TryGetViewWithCurrentDwgTemplateState(
            ViewId viewId,
            [MaybeNullWhen(returnValue: false)]
            out ViewWithCurrentDwgTemplateState viewWithCurrentDwgTemplateState)
        {
            return _viewWithCurrentDwgTemplateStates.TryGetValue(viewId, out viewWithCurrentDwgTemplateState);
        }

        /// <summary>
        /// Both outputs are cleared first so that the early-false paths leave them null. An empty
        /// id returns false without touching the cache. Otherwise, the template data and the stored
        /// product state must both exist. When only the product state is missing, a false result
        /// can still leave viewDesignTemplate filled.
        /// </summary>
        private bool TryGetDwgViewTemplate(
            ProductId dwgTemplateId,
            [MaybeNullWhen(returnValue: false)] out ViewDesignTemplate viewDesignTemplate,
            [MaybeNullWhen(returnValue: false)] out DwgTemplateProductState dwgTemplateProductState)
        {
            dwgTemplateProductState = null;
            viewDesignTemplate = null;
            return dwgTemplateId != ProductId.Empty &&
                   _dwgViewTemplateCache.GetOrAddDataCacheEntry(dwgTemplateId.AsUntyped()).TryGetData(out viewDesignTemplate) &&
                   _dwgTemplateProductStates.TryGetValue(dwgTemplateId.ModelId, out dwgTemplateProductState);
        }

        /// <summary>
        /// Fails when the cache entry for the instance has no data yet. The updater gets this
        /// result through the provider.
        /// </summary>
        private bool TryGetInstanceWithEveryFamily(
            ProductInstanceId productInstanceId,
            [MaybeNullWhen(returnValue: false)] out IInstanceWithEveryFamily instanceWithEveryFamily)
        {
            return _instancesWithEveryFamilyCache
                .GetOrAddDataCacheEntry(productInstanceId.AsUntyped())
                .TryGetData(out instanceWithEveryFamily);
        }

        /// <summary>
        /// Result of the collector: for each product, the product instances to resynchronize, plus
        /// the views to update. It has value equality over both members, and its text form is
        /// "ProductInstancesAndViewsToSynchronize { ProductInstanceIds = ..., Views = ... }".
        /// </summary>
        private readonly struct ProductInstancesAndViewsToSynchronize : IEquatable<ProductInstancesAndViewsToSynchronize>
        {
            public ConstantDictionary<ModelId, ConstantSet<ProductInstanceId>> ProductInstanceIds { get; init; }

            public ConstantList<ViewId> Views { get; init; }

            public ProductInstancesAndViewsToSynchronize(
                ConstantDictionary<ModelId, ConstantSet<ProductInstanceId>> ProductInstanceIds,
                ConstantList<ViewId> Views)
            {
                this.ProductInstanceIds = ProductInstanceIds;
                this.Views = Views;
            }

            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("ProductInstancesAndViewsToSynchronize");
                builder.Append(" { ");
                // PrintMembers always returns true, so a space always precedes the closing brace.
                if (PrintMembers(builder))
                {
                    builder.Append(' ');
                }
                builder.Append('}');
                return builder.ToString();
            }

            private bool PrintMembers(StringBuilder builder)
            {
                builder.Append("ProductInstanceIds = ");
                builder.Append(ProductInstanceIds);
                builder.Append(", Views = ");
                builder.Append(Views);
                return true;
            }

            public static bool operator !=(
                ProductInstancesAndViewsToSynchronize left,
                ProductInstancesAndViewsToSynchronize right)
            {
                return !(left == right);
            }

            public static bool operator ==(
                ProductInstancesAndViewsToSynchronize left,
                ProductInstancesAndViewsToSynchronize right)
            {
                return left.Equals(right);
            }

            public override int GetHashCode()
            {
                // Combines both members' default-comparer hash codes, so equal pairs give equal
                // hashes, as Equals requires.
                return EqualityComparer<ConstantDictionary<ModelId, ConstantSet<ProductInstanceId>>>.Default
                    .GetHashCode(ProductInstanceIds) * -1521134295 +
                       EqualityComparer<ConstantList<ViewId>>.Default.GetHashCode(Views);
            }

            public override bool Equals(object? obj)
            {
                return obj is ProductInstancesAndViewsToSynchronize other && Equals(other);
            }

            public bool Equals(ProductInstancesAndViewsToSynchronize other)
            {
                return
                    EqualityComparer<ConstantDictionary<ModelId, ConstantSet<ProductInstanceId>>>.Default.Equals(
                        ProductInstanceIds, other.ProductInstanceIds) &&
                    EqualityComparer<ConstantList<ViewId>>.Default.Equals(Views, other.Views);
            }

            public void Deconstruct(out ConstantDictionary<ModelId, ConstantSet<ProductInstanceId>> ProductInstanceIds,
                out ConstantList<ViewId> Views)
            {
                ProductInstanceIds = this.ProductInstanceIds;
                Views = this.Views;
            }
        }

        /// <summary>
        /// A mutable struct, used only as a local variable in the instance handler. For each
        /// product, the dictionary holds a builder when the product has views with a template, or
        /// null when it was checked and has none. MoveToConstant nulls both builder fields, and
        /// every later call then throws.
        /// </summary>
        private struct ProductInstanceIdsToSynchronizeCollector
        {
            private readonly IConcurrentInstancesDependentOnProductInstanceByFormulaProvider
                _dependentOnProductInstanceProvider;

            private Dictionary<ModelId, ConstantSet<ProductInstanceId>.Builder?>?
                _productInstanceIdsToSynchronizeBuilderByProduct;

            private ConstantList<ViewId>.Builder? _viewsToSynchronizeBuilder;

            public ProductInstanceIdsToSynchronizeCollector(
                IConcurrentInstancesDependentOnProductInstanceByFormulaProvider dependentOnProductInstanceProvider)
            {
                _productInstanceIdsToSynchronizeBuilderByProduct =
                    new Dictionary<ModelId, ConstantSet<ProductInstanceId>.Builder?>();
                _viewsToSynchronizeBuilder = ConstantList.CreateBuilder<ViewId>();
                Guard.ThrowIf.Argument.IsNull(dependentOnProductInstanceProvider);
                _dependentOnProductInstanceProvider = dependentOnProductInstanceProvider;
            }

            public ProductInstancesAndViewsToSynchronize MoveToConstant()
            {
                ThrowIfAlreadyBuilt();
                // Products recorded with null are left out, so the result only has entries for
                // products that contributed views.
                var result = new ProductInstancesAndViewsToSynchronize(
                    ProductInstanceIds: _productInstanceIdsToSynchronizeBuilderByProduct!
                        .Where(pair => pair.Value is not null)
                        .ToConstantDictionary(
                            keySelector: pair => pair.Key,
                            valueSelector: pair => pair.Value!.Value.MoveToConstant()),
                    Views: _viewsToSynchronizeBuilder!.Value.MoveToConstant());
                // Clearing the fields marks the collector as built. ThrowIfAlreadyBuilt checks for
                // exactly that.
                _productInstanceIdsToSynchronizeBuilderByProduct = null;
                _viewsToSynchronizeBuilder = null;
                return result;
            }

            /// <summary>
            /// MemberNotNull lets the compiler treat both fields as non-null after this returns.
            /// </summary>
            [MemberNotNull(nameof(_viewsToSynchronizeBuilder), nameof(_productInstanceIdsToSynchronizeBuilderByProduct))]
            private void ThrowIfAlreadyBuilt()
            {
                if (_productInstanceIdsToSynchronizeBuilderByProduct is null ||
                    _viewsToSynchronizeBuilder is null)
                {
                    throw new InvalidOperationException("The result has already been built");
                }
            }

            /// <summary>
            /// Checks its inputs and passes the stored provider on as the generic dependents
            /// provider, with ProductInstanceId as the id type.
            /// </summary>
            public void AppendChangedAndDependentProductInstances(
                IRepositoryReadConnection connection,
                ModelId modelId,
                IEnumerable<ProductInstanceId> changedProductInstanceIds,
                ConcurrentDictionary<ViewId, ViewWithCurrentDwgTemplateState> viewWithCurrentDwgTemplateStates)
            {
                Guard.ThrowIf.Argument.IsNull(viewWithCurrentDwgTemplateStates);
                Guard.ThrowIf.Argument.IsNull(changedProductInstanceIds);
                Guard.ThrowIf.Argument.IsNull(connection);

                AppendChangedAndDependentInstancesIfProductHasAnyViewWithDwgViewTemplate(
                    connection,
                    modelId,
                    changedProductInstanceIds,
                    _dependentOnProductInstanceProvider,
                    viewWithCurrentDwgTemplateStates);
            }

            /// <summary>
            /// For a product that is unavailable, it records nothing, so a later call for the same
            /// ModelId reads it again. A product seen before is not checked for views again.
            /// </summary>
            private void AppendChangedAndDependentInstancesIfProductHasAnyViewWithDwgViewTemplate<TId>(
                IRepositoryReadConnection connection,
                ModelId modelId,
                IEnumerable<TId> changedObjectId,
                IConcurrentInstancesDependentByFormulaProvider<TId> dependentsProvider,
                ConcurrentDictionary<ViewId, ViewWithCurrentDwgTemplateState> viewWithCurrentDwgTemplateStates)
                where TId : struct
            {
                ThrowIfAlreadyBuilt();
                if (!connection
                        .TryGetProduct(modelId, out IReadOnlyProduct? product,
                            ObjectAccessStrategy.Available))
                {
                    return;
                }

                // The local function below works through this copy, self, rather than through the
                // collector itself.
                ProductInstanceIdsToSynchronizeCollector self = this;

                bool AddViewsWithDwgViewTemplateForSynchronization(
                    IReadOnlyProduct product,
                    ConcurrentDictionary<ViewId, ViewWithCurrentDwgTemplateState> viewWithCurrentDwgTemplateStates)
                {
                    self.ThrowIfAlreadyBuilt();
                    bool atLeastOneViewWasAdded = false;
                    // Adds every view of the product that has a stored template state, and reports
                    // whether any was added.
                    foreach (IReadOnlyProductView readOnlyView in product.ModelViewsRead)
                    {
                        if (viewWithCurrentDwgTemplateStates.ContainsKey(readOnlyView.Id))
                        {
                            self._viewsToSynchronizeBuilder!.Value.Add(readOnlyView.Id);
                            atLeastOneViewWasAdded = true;
                        }
                    }

                    return atLeastOneViewWasAdded;
                }

                // There are three cases. A product already seen with a builder reuses it. One seen
                // with null is skipped. An unseen product first has its views checked. For
                // example, if product P has view V1 with a template and V2 without one, V1 is
                // queued, P gets a new builder, and then its changed and dependent instances are
                // added.
                if (_productInstanceIdsToSynchronizeBuilderByProduct!.TryGetValue(key: modelId,
                        value: out ConstantSet<ProductInstanceId>.Builder? productInstanceIdsToSynchronizeBuilder))
                {
                    if (productInstanceIdsToSynchronizeBuilder is null)
                    {
                        return;
                    }
                }
                else if (!AddViewsWithDwgViewTemplateForSynchronization(product, viewWithCurrentDwgTemplateStates))
                {
                    // Recording null means later calls for this product return at once, without
                    // reading its views again.
                    _productInstanceIdsToSynchronizeBuilderByProduct.Add(key: modelId,
                        value: null);
                    return;
                }
                else
                {
                    productInstanceIdsToSynchronizeBuilder =
                        ConstantSet.CreateBuilder<ProductInstanceId>();
                    _productInstanceIdsToSynchronizeBuilderByProduct.Add(
                        key: modelId,
                        value: productInstanceIdsToSynchronizeBuilder);
                }

                // Returns the changed instances together with the instances that depend on them by
                // formula. Adding them to a set merges repeats across calls.
                ConstantSet<ProductInstanceId> changedAndDependentProductInstance =
                    dependentsProvider
                        .GetChangedAndDependentProductInstances(connection, product, changedObjectId);
                productInstanceIdsToSynchronizeBuilder.Value.AddRange(changedAndDependentProductInstance.AsReadOnly());
            }
        }
    }
}
