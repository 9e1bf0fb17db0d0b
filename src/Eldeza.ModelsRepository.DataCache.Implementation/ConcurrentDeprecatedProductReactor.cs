/*
 * Keeps, per product, a set holding the ids of its families, nested instances, views and their
 * families. It turns reference-collection changes on products into batches of events that retract
 * or restore the product, for cache controllers and for the data-provider pipeline. The
 * constructor snapshots every product's set into a map guarded by _syncRoot, and Subscribe routes
 * product collection changes to OnReferenceCollectionInProductChanged. An added item refreshes the
 * product's set and publishes removal-style events; a removed item whose id is not in a
 * still-tracked set queues the product for a restore, which consumes the set and publishes
 * creation-style events filtered by it. Events published here are recorded in _selfSentEventArgs
 * so the handler skips them when they are routed back.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Prisarix.Collections.WriteProtected.Constant.Set;
    using Prisarix.Collections.WriteProtected.ReadOnly.List;
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;
    using DataProvider;
    using DataProvider.Events;
    using Families;
    using BasicData;
    using Connection;
    using DataProviderAccess;
    using PredefinedFamilies;
    using Products;
    using Views;
    using EventBroker;
    using EventBroker.Strategies;
    using Events;

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentDeprecatedProductReactor : IConcurrentEventRouterSubscriber
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentEventPublisher _eventPublisher;
        /// <summary>
        /// Facade id of the predefined deprecated-object family, resolved once in the constructor;
        /// families with this facade get no removal events.
        /// </summary>
        private readonly FamilyFacadeId _deprecatedFacadeId;
        private readonly object _syncRoot = new object();
        /// <summary>
        /// Maps a product model id to its last captured set of related ids. After construction it
        /// is read and written only under _syncRoot. An entry is replaced on each added item,
        /// shrunk when a listed id is removed, and dropped when a restore consumes it.
        /// </summary>
        private readonly Dictionary<ModelId, DeprecatedProductLastState> _productToDeprecatedStateMap = new Dictionary<ModelId, DeprecatedProductLastState>();
        /// <summary>
        /// Markers for collection events this class published itself. Each marker is consumed by
        /// the first matching incoming event, so a routed-back event is skipped once; matching
        /// follows the event args' own equality.
        /// </summary>
        private readonly Prisarix.Collections.ConcurrentHashSet<ReferenceCollectionFieldItemChangedEventArgs> _selfSentEventArgs = new Prisarix.Collections.ConcurrentHashSet<ReferenceCollectionFieldItemChangedEventArgs>();

        /// <summary>
        /// Fills the map from every product visible through a read connection that stays open for
        /// the constructor's duration. No lock is taken because no handler can reach the instance
        /// yet. Dictionary.Add throws if two products share a ProductId.
        /// </summary>
        public ConcurrentDeprecatedProductReactor(IConcurrentRepository repository, IConcurrentEventPublisher eventPublisher, IConcurrentFamilyFacadeSchema familyFacadeSchema)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));

            _repository = repository;
            _eventPublisher = eventPublisher;
            _deprecatedFacadeId = familyFacadeSchema.GetPredefinedFamilyDescription(typeof(IDeprecatedObject)).FacadeId;

            using var readConnection = _repository.ReadConnection(true);
            foreach (var product in readConnection.GetProducts(ObjectAccessStrategy.Relaxed))
            {
                var stateObject = GetProductState(product);
                _productToDeprecatedStateMap.Add(product.ProductId, stateObject);
            }
        }

        public void Subscribe(IConcurrentEventRouter eventRouter)
        {
            Guard.ThrowIf.Argument.IsNull(eventRouter, nameof(eventRouter));

            // Strategies named for timer-based publication and an any-thread executor are used, so
            // the handler is not tied to one thread; this is why the map is locked and the
            // self-sent markers live in a concurrent set.
            eventRouter.With<IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>()
                       .ForProducts()
                       .SubscribeOnChangeAnyCollections(OnReferenceCollectionInProductChanged);
        }

        /// <summary>
        /// Processes one pack in order over a single read connection. Self-sent events are dropped,
        /// added items are handled at once, and removed items only update tracked state and may
        /// queue the product. Restores run after the loop, so every removal in the pack has already
        /// trimmed the state before any product is rebuilt.
        /// </summary>
        private void OnReferenceCollectionInProductChanged(EventPack<ReferenceCollectionFieldItemChangedEventArgs> pack)
        {
            using var readConnection = _repository.ReadConnection(true);
            var parentObjectsToOldValuesMap = new HashSet<ReferenceCollectionFieldItemRemovedEventArgs>();
            var products = pack.Select(p => p.EventArgs);

            foreach (var eventMessage in products)
            {
                // TryRemove both tests and consumes the marker, so a later equal event that was
                // not sent here is processed normally.
                if (_selfSentEventArgs.TryRemove(eventMessage))
                {
                    continue;
                }

                switch (eventMessage)
                {
                    case ReferenceCollectionFieldItemAddedEventArgs addedMessage:
                        OnReferenceCollectionFieldItemToProductAdded(readConnection, addedMessage);

                        break;

                    case ReferenceCollectionFieldItemRemovedEventArgs removedMessage:
                    {
                        // TryRemove returns false when no state is tracked or the id is not in the
                        // set, so isRemovedForParent is true in both cases. Example: with state
                        // {F1, V1}, removing V1 trims it to {F1} and nothing is queued; removing X
                        // leaves the state as is and, because an entry exists, queues a restore.
                        var isRemovedForParent = !TryRemoveReferenceFromDeprecatedProductLastState(
                            eventMessage.ToObjectId.DataObjectId.ModelId,
                            eventMessage.ReferencedObjectId);

                        //if there is no deprecated state, than product is not deprecated. If there is no deprecated data for this product, then
                        //there is no mechanism that would initiate restore product action. So it can be removed.
                        if (isRemovedForParent && DeprecatedDataAndStateExists(removedMessage))
                        {
                            // A HashSet, so removal args that are equal by their type's equality
                            // cause only one restore attempt per pack.
                            parentObjectsToOldValuesMap.Add(removedMessage);
                        }

                        break;
                    }
                }
            }

            foreach (var eventArgs in parentObjectsToOldValuesMap)
            {
                RestoreProductAndPublishAddingEventsIfProductExists(readConnection, eventArgs);
            }
        }

        /// <summary>
        /// Refreshes the product's tracked set from its current contents, then publishes the
        /// retraction sequence built by EmitEventArgsOnAddReferenceCollectionFieldItem. If the
        /// product can no longer be read, nothing is tracked or published for it.
        /// </summary>
        private void OnReferenceCollectionFieldItemToProductAdded(IRepositoryReadConnection readConnection, ReferenceCollectionFieldItemAddedEventArgs eventMessage)
        {
            var productId = eventMessage.ToObjectId.DataObjectId.ModelId;
            if (!readConnection.TryGetProduct(productId, out var product, ObjectAccessStrategy.Relaxed))
            {
                return;
            }
            // The state is computed outside the lock; only the map write needs it.
            var stateObject = GetProductState(product);

            lock (_syncRoot)
            {
                UpdateDeprecatedProductState(product.ProductId, stateObject);
            }

            // When the referenced object is an available, non-deprecated object, only the entries
            // for which DoEventArgsRelateToCurrentReferencedObject holds for that id are
            // published; otherwise the whole sequence goes out. ToList runs the lazy iterators
            // while the read connection is still open.
            if (ObjectExistsInRepoAndIsNotDeprecatedFamily(readConnection, eventMessage.ReferencedObjectId))
            {
                var eventArgsForCacheController = EmitEventArgsOnAddReferenceCollectionFieldItem(product).Where(
                    eventArgs => DoEventArgsRelateToCurrentReferencedObject(eventArgs.EventArgs, eventMessage.ReferencedObjectId)).ToList();
                PublishEvents(eventArgsForCacheController);
            }
            else
            {
                //always publish events for pipeline
                var eventArgsForCacheController = EmitEventArgsOnAddReferenceCollectionFieldItem(product).ToList();
                PublishEvents(eventArgsForCacheController);
            }
        }

        //if object doesn't exist or is deprecated family, than it doesn't matter when the object will be added, changes in
        //composition will be produced
        //This fires when product has no new data and when deprecated data without new data, because products can be restored even when
        //they are not deprecated, because there were changes to other properties in that product
        private bool ObjectExistsInRepoAndIsNotDeprecatedFamily(IRepositoryReadConnection readConnection, InstanceId referencedObjectId)
        {
            // Predefined families are judged by facade id alone; any other id is judged by its
            // availability through the read connection.
            if (readConnection.TryGetPredefinedFamily(new FamilyId(referencedObjectId), out var family))
            {
                return family.FamilyDescription.FacadeId != _deprecatedFacadeId;
            }

            return readConnection.IsAvailableObject(referencedObjectId);
        }

        /// <summary>
        /// Callers must hold _syncRoot; the indexer inserts or replaces.
        /// </summary>
        private void UpdateDeprecatedProductState(ModelId productId, DeprecatedProductLastState newState)
        {
            _productToDeprecatedStateMap[productId] = newState;
        }

        /// <summary>
        /// Publishes each event singly for cache controllers, then the same list again as one
        /// RepositoryChangesEventArgs for the pipeline. The list is enumerated twice, so it must
        /// already be materialized.
        /// </summary>
        private void PublishEvents(ReadOnlyList<(Type SrcType, EventArgs EventArgs)> eventArgs)
        {
            PublishOldStyleCacheControllersEvents(eventArgs);
            PublishPipelineEvents(eventArgs);
        }

        private void PublishOldStyleCacheControllersEvents(ReadOnlyList<(Type SrcType, EventArgs EventArgs)> eventArgs)
        {
            // Events go out one at a time, in list order.
            foreach (var (srcType, eventArg) in eventArgs)
            {
                if (eventArg is ReferenceCollectionFieldItemChangedEventArgs collectionEvent
                    && typeof(IReadOnlyProduct).IsAssignableFrom(srcType))
                {
                    // Only collection-change events on products are recorded, because they are the
                    // only kind the router hands back to OnReferenceCollectionInProductChanged. The entry
                    // must be added before Publish so a handler running on another thread cannot
                    // see the event before it is marked as self-sent.
                    _selfSentEventArgs.TryAdd(collectionEvent);
                }

                _eventPublisher.Publish(srcType, eventArg);
            }
        }

        private void PublishPipelineEvents(ReadOnlyList<(Type SrcType, EventArgs EventArgs)> eventArgs)
        {
            // The whole batch is sent with the data-provider interface as its source type.
            _eventPublisher.Publish(typeof(IRepositoryDataProvider), new RepositoryChangesEventArgs(eventArgs.AsReadOnly()));
        }

        /// <summary>
        /// Builds the retraction in a fixed order: reference removals, product deletion, family
        /// deletions, the root model id moved from the product's id to an id with an empty Guid in
        /// the same model, then model removal. Each part is a lazy iterator that runs only when
        /// enumerated.
        /// </summary>
        private IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitEventArgsOnAddReferenceCollectionFieldItem(IReadOnlyProduct product)
        {
            return
                EmitReferenceCollectionFieldItemRemovedEventArgs(product)
                    .Concat(EmitProductInstanceDeletedEventArgs(product))
                    .Concat(EmitFamiliesInstanceDeletedEventArgs(product))
                    .Concat(EmitRootModelObjectIdSetEventArgs(product.Id.RepositoryObjectId, new RepositoryObjectId(product.ProductId, new ModelObjectId(Guid.Empty))))
                    .Concat(EmitModelRemovedEventArgs(product.ProductId));
        }

        private IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitReferenceCollectionFieldItemRemovedEventArgs(IReadOnlyProduct product)
        {
            return
                EmitProductFamiliesReferenceCollectionFieldItemRemovedEventArgs(product)
                    .Concat(EmitProductModelViewsReferenceCollectionFieldItemRemovedEventArgs(product))
                    .Concat(EmitProductInstancesReferenceCollectionFieldItemRemovedEventArgs(product));
        }

        /// <summary>
        /// Families whose facade is the deprecated one are skipped, so they keep their product
        /// reference in the emitted events.
        /// </summary>
        private IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitProductFamiliesReferenceCollectionFieldItemRemovedEventArgs(IReadOnlyProduct product)
        {
            foreach (var family in product.Families)
            {
                if (family.FamilyDescription.FacadeId == _deprecatedFacadeId)
                {
                    continue;
                }

                yield return (product.GetType(), new ReferenceCollectionFieldItemRemovedEventArgs(product.Id.AsUntyped(), ProductDataFieldIds.Families, family.Id.AsUntyped()));
            }
        }

        /// <summary>
        /// For each view it emits the removal of each family reference, the deletion of the view,
        /// then the removal of the view from the product's Views field; the view's families are not
        /// filtered by facade here.
        /// </summary>
        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitProductModelViewsReferenceCollectionFieldItemRemovedEventArgs(IReadOnlyProduct product)
        {
            foreach (var productView in product.ModelViewsRead)
            {
                foreach (var family in productView.Families)
                {
                    yield return (productView.GetType(), new ReferenceCollectionFieldItemRemovedEventArgs(
                        productView.Id.AsUntyped(), ProductViewDataFieldIds.Families, family.Id.AsUntyped()));
                }

                yield return (productView.GetType(),
                    new InstanceDeletedEventArgs(productView.Id.DataObjectId));

                yield return (product.GetType(), new ReferenceCollectionFieldItemRemovedEventArgs(
                    product.Id.AsUntyped(), ProductDataFieldIds.Views, productView.Id.AsUntyped()));
            }
        }

        /// <summary>
        /// For each nested instance it emits a Product single-reference event with null and the
        /// product's id (the restore passes them in the opposite order), then the instance's
        /// removal from ProductInstances, its deletion, and the removal of its family references.
        /// </summary>
        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitProductInstancesReferenceCollectionFieldItemRemovedEventArgs(IReadOnlyProduct product)
        {
            foreach (var nestedInstance in product.NestedInstances)
            {
                //aggregated instance removal imply that removal of all children and also deletion of expired data
                yield return (nestedInstance.GetType(),
                    new SingleReferenceFieldSetEventArgs(nestedInstance.Id.DataObjectId,
                        ProductInstanceDataFieldIds.Product,
                        null, nestedInstance.Product.Id.RepositoryObjectId));

                yield return (product.GetType(), new ReferenceCollectionFieldItemRemovedEventArgs(
                    product.Id.AsUntyped(), ProductDataFieldIds.ProductInstances, nestedInstance.Id.AsUntyped()));

                yield return (nestedInstance.GetType(),
                    new InstanceDeletedEventArgs(nestedInstance.Id.DataObjectId));

                foreach (var family in nestedInstance.Families)
                {
                    yield return (nestedInstance.GetType(),
                        new ReferenceCollectionFieldItemRemovedEventArgs(nestedInstance.Id.AsUntyped(), ProductInstanceDataFieldIds.Families, family.Id.AsUntyped()));
                }
            }
        }

        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitProductInstanceDeletedEventArgs(IReadOnlyProduct product)
        {
            yield return (product.GetType(),
                new InstanceDeletedEventArgs(product.Id.RepositoryObjectId));
        }

        private IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitFamiliesInstanceDeletedEventArgs(IReadOnlyProduct product)
        {
            // Each non-deprecated family has its FamilyId changed from its facade id to
            // FamilyFacadeId.Empty and is then deleted.
            foreach (var family in product.AsFamilyComposition().Families)
            {
                if (family.FamilyDescription.FacadeId == _deprecatedFacadeId)
                {
                    continue;
                }

                yield return (family.GetType(),
                    new PropertyChangedEventArgs(family.Id.AsUntyped(), PredefinedFamilyDataFieldIds.FamilyId,
                        family.FamilyDescription.FacadeId, FamilyFacadeId.Empty));

                yield return (family.GetType(),
                    new InstanceDeletedEventArgs(family.Id.DataObjectId));
            }
        }

        /// <summary>
        /// The model id is taken from the old id. The retraction passes (product id, same model
        /// with an empty Guid); the restore passes the same pair reversed.
        /// </summary>
        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitRootModelObjectIdSetEventArgs(RepositoryObjectId oldId, RepositoryObjectId newId)
        {
            yield return (typeof(IRepositoryDataProvider),
                new RootModelObjectIdSetEventArgs(oldId.ModelId, oldId, newId));
        }

        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitModelRemovedEventArgs(ModelId id)
        {
            yield return (typeof(IRepositoryDataProvider),
                new ModelRemovedEventArgs(id));
        }

        /// <summary>
        /// Returns early for products already readable with relaxed access. Otherwise it takes the
        /// tracked state out of the map under the lock before the strict read, so the entry is gone
        /// whether or not that read succeeds, and at most one restore per entry publishes events.
        /// The restore mirrors the retraction: reference additions filtered by the last state,
        /// product creation, family creations, the root id moved from the empty-Guid id to the
        /// product's id, then model added.
        /// </summary>
        private void RestoreProductAndPublishAddingEventsIfProductExists(IRepositoryReadConnection readConnection, ReferenceCollectionFieldItemRemovedEventArgs eventMessage)
        {
            var productObjectId = eventMessage.ToObjectId.DataObjectId;
            var productId = productObjectId.ModelId;

            //product was already restored and new changes to the existing product were applied
            if (readConnection.TryGetProduct(productId, out _, ObjectAccessStrategy.Relaxed))
            {
                return;
            }

            bool isStateFound;
            DeprecatedProductLastState productState;

            // ExtractDeprecatedState expects the caller to hold _syncRoot.
            lock (_syncRoot)
            {
                isStateFound = ExtractDeprecatedState(eventMessage, out productState);
            }

            if (isStateFound && readConnection.TryGetProduct(productId, out var product, ObjectAccessStrategy.Strict))
            {
                var eventsForCacheController = EmitReferenceCollectionFieldItemAddedEventArgs(product, productState)
                    .Concat(EmitProductInstanceCreatedEventArgs(product))
                    .Concat(EmitFamiliesInstanceCreatedEventArgs(product, productState))
                    .Concat(EmitRootModelObjectIdSetEventArgs(new RepositoryObjectId(productId, new ModelObjectId(Guid.Empty)), productObjectId))
                    .Concat(EmitModelAddedEventArgs(productId))
                    .ToList();
                PublishEvents(eventsForCacheController);
            }
        }

        /// <summary>
        /// Because the sets are constant, it rebuilds the set without objectId under the lock and
        /// stores the result. It returns false and leaves the map unchanged when the product is
        /// untracked or the id is absent. Example: {A, B, C} minus B gives {A, C}, with the builder
        /// sized from the old count of 3.
        /// </summary>
        private bool TryRemoveReferenceFromDeprecatedProductLastState(ModelId productModelId, InstanceId objectId)
        {
            lock (_syncRoot)
            {
                if (!_productToDeprecatedStateMap.TryGetValue(productModelId, out var productState))
                {
                    return false;
                }

                if (!productState.RelatedObjectsIds.Contains(objectId))
                {
                    return false;
                }

                var builder = ConstantSet.CreateBuilder<InstanceId>(productState.RelatedObjectsIds.Count);
                builder.AddRangeReadOnly(productState.RelatedObjectsIds);
                builder.Remove(objectId);
                var newState = new DeprecatedProductLastState(builder.MoveToConstant());

                UpdateDeprecatedProductState(productModelId, newState);

                return true;
            }
        }

        /// <summary>
        /// Must be called under _syncRoot. Dictionary.Remove with an out value reads and deletes
        /// the entry in one step; state is null when it returns false.
        /// </summary>
        private bool ExtractDeprecatedState(ReferenceCollectionFieldItemRemovedEventArgs eventMessage,
            [MaybeNullWhen(false)] out DeprecatedProductLastState state)
        {
            //only one removal must happen, after assembly the product will be applied or will be removed
            return _productToDeprecatedStateMap.Remove(eventMessage.ToObjectId.DataObjectId.ModelId, out state);
        }

        /// <summary>
        /// Only checks that an entry exists for the target product, whatever the entry contains.
        /// </summary>
        private bool DeprecatedDataAndStateExists(ReferenceCollectionFieldItemRemovedEventArgs eventMessage)
        {
            lock (_syncRoot)
            {
                //if there is no deprecated data or destination product has not yet been loaded, this event can be discarded
                return _productToDeprecatedStateMap.ContainsKey(eventMessage.ToObjectId.DataObjectId.ModelId);
            }
        }

        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitModelAddedEventArgs(ModelId id)
        {
            yield return (typeof(IRepositoryDataProvider),
                new ModelAddedEventArgs(id));
        }

        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitProductInstanceCreatedEventArgs(IReadOnlyProduct product)
        {
            yield return (product.GetType(), new InstanceCreatedEventArgs(product.Id.RepositoryObjectId));
        }

        /// <summary>
        /// Mirrors the removal builders, but each item is emitted only if its id is in lastState.
        /// Ids captured earlier that the product no longer holds produce nothing.
        /// </summary>
        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitReferenceCollectionFieldItemAddedEventArgs(IReadOnlyProduct product, DeprecatedProductLastState lastState)
        {
            return
                EmitProductFamiliesReferenceCollectionFieldItemAddedEventArgs(product, lastState)
                    .Concat(EmitProductModelViewsReferenceCollectionFieldItemAddedEventArgs(product, lastState))
                    .Concat(EmitProductInstancesReferenceCollectionFieldItemAddedEventArgs(product, lastState));
        }

        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitProductFamiliesReferenceCollectionFieldItemAddedEventArgs(IReadOnlyProduct product, DeprecatedProductLastState lastState)
        {
            foreach (var family in product.Families)
            {
                var relatedObjectsIds = lastState.RelatedObjectsIds;
                if (!relatedObjectsIds.Contains(family.Id.AsUntyped()))
                {
                    continue;
                }

                yield return (product.GetType(), new ReferenceCollectionFieldItemAddedEventArgs(product.Id.AsUntyped(), ProductDataFieldIds.Families, family.Id.AsUntyped()));
            }
        }

        /// <summary>
        /// A view passes only if its id is in the last state. Its families are then checked one by
        /// one, and the view's creation comes before its family additions.
        /// </summary>
        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitProductModelViewsReferenceCollectionFieldItemAddedEventArgs(IReadOnlyProduct product, DeprecatedProductLastState lastState)
        {
            foreach (var productView in product.ModelViewsRead)
            {
                var relatedObjectsIds = lastState.RelatedObjectsIds;
                if (!relatedObjectsIds.Contains(productView.Id.AsUntyped()))
                {
                    continue;
                }

                yield return (product.GetType(), new ReferenceCollectionFieldItemAddedEventArgs(
                    product.Id.AsUntyped(), ProductDataFieldIds.Views, productView.Id.AsUntyped()));

                yield return (productView.GetType(), new InstanceCreatedEventArgs(productView.Id.DataObjectId));

                foreach (var family in productView.Families)
                {
                    relatedObjectsIds = lastState.RelatedObjectsIds;
                    if (!relatedObjectsIds.Contains(family.Id.AsUntyped()))
                    {
                        continue;
                    }

                    yield return (productView.GetType(), new ReferenceCollectionFieldItemAddedEventArgs(
                        productView.Id.AsUntyped(), ProductViewDataFieldIds.Families, family.Id.AsUntyped()));
                }
            }
        }

        /// <summary>
        /// Only nested instances in the last state are emitted. Unlike views, all of a passing
        /// instance's families are added without checking them against the state, and creation
        /// comes before the Product reference event.
        /// </summary>
        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitProductInstancesReferenceCollectionFieldItemAddedEventArgs(IReadOnlyProduct product, DeprecatedProductLastState lastState)
        {
            foreach (var nestedInstance in product.NestedInstances)
            {
                var relatedObjectsIds = lastState.RelatedObjectsIds;
                if (!relatedObjectsIds.Contains(nestedInstance.Id.AsUntyped()))
                {
                    //is not deprecated data, parent must be presented in single transaction
                    continue;
                }

                yield return (nestedInstance.GetType(),
                    new InstanceCreatedEventArgs(nestedInstance.Id.DataObjectId));

                yield return (nestedInstance.GetType(),
                    new SingleReferenceFieldSetEventArgs(nestedInstance.Id.DataObjectId,
                        ProductInstanceDataFieldIds.Product,
                        nestedInstance.Product.Id.RepositoryObjectId, null));

                yield return (product.GetType(), new ReferenceCollectionFieldItemAddedEventArgs(
                    product.Id.AsUntyped(), ProductDataFieldIds.ProductInstances, nestedInstance.Id.AsUntyped()));

                foreach (var family in nestedInstance.Families)
                {
                    yield return (nestedInstance.GetType(),
                        new ReferenceCollectionFieldItemAddedEventArgs(nestedInstance.Id.AsUntyped(),
                            ProductInstanceDataFieldIds.Families, family.Id.AsUntyped()));
                }
            }
        }

        /// <summary>
        /// Each listed family gets a creation event, followed by its FamilyId changing from
        /// FamilyFacadeId.Empty back to its facade id.
        /// </summary>
        private static IEnumerable<(Type SrcType, EventArgs EventArgs)> EmitFamiliesInstanceCreatedEventArgs(IReadOnlyProduct product, DeprecatedProductLastState lastState)
        {
            foreach (var family in product.AsFamilyComposition().Families)
            {
                var relatedObjectsIds = lastState.RelatedObjectsIds;
                if (!relatedObjectsIds.Contains(family.Id.AsUntyped()))
                {
                    //is not deprecated data, parent must be presented in single transaction
                    continue;
                }

                yield return (family.GetType(),
                    new InstanceCreatedEventArgs(family.Id.DataObjectId));

                yield return (family.GetType(), new PropertyChangedEventArgs(family.Id.AsUntyped(), PredefinedFamilyDataFieldIds.FamilyId, FamilyFacadeId.Empty,
                        family.FamilyDescription.FacadeId));
            }
        }

        /// <summary>
        /// Captures the ids the product relates to; ToConstantSet collapses duplicates. Example:
        /// families F and deprecated D, nested instance N with family G, and view V with family H
        /// give {F, N, G, V, H}.
        /// </summary>
        private static DeprecatedProductLastState GetProductState(IReadOnlyProduct product)
        {
            return new DeprecatedProductLastState(
                GetFamiliesState(product).Concat(GetNestedInstancesState(product)).Concat(GetModelViewsState(product)).ToConstantSet());
        }

        /// <summary>
        /// Here deprecated families are detected by FamilyType, not by facade id as in the emit
        /// methods.
        /// </summary>
        private static IEnumerable<InstanceId> GetFamiliesState(IReadOnlyProduct product)
        {
            foreach (var family in product.Families)
            {
                if (family.FamilyDescription.FamilyType == typeof(IDeprecatedObject))
                {
                    continue;
                }

                yield return family.Id.AsUntyped();
            }
        }

        private static IEnumerable<InstanceId> GetNestedInstancesState(IReadOnlyProduct product)
        {
            // Each instance id is followed by the ids of its families, with no deprecated check.
            foreach (var nestedInstance in product.NestedInstances)
            {
                yield return nestedInstance.Id.AsUntyped();

                foreach (var family in nestedInstance.Families)
                {
                    yield return family.Id.AsUntyped();
                }
            }
        }

        private static IEnumerable<InstanceId> GetModelViewsState(IReadOnlyProduct product)
        {
            // Each view id is followed by the ids of its families.
            foreach (var productView in product.ModelViewsRead)
            {
                yield return productView.Id.AsUntyped();

                foreach (var family in productView.Families)
                {
                    yield return family.Id.AsUntyped();
                }
            }
        }

    }
}
