/*
 * Calculation blocks for a dependency-driven pipeline, each pairing an InvalidateInput pass, a
 * BuildData pass and an AskForPrefetch hook. InvalidateInput reacts to changed upstream inputs by
 * invalidating outputs. BuildData recomputes the output for one input, and AskForPrefetch requests
 * upstream data before BuildData runs. ConcurrentFamilyIdsProvider filters each input's family
 * collections down to facades of one base type and caches the result, so invalidation can skip
 * inputs whose filtered ids did not change. ConcurrentFamilyTypeProvider resolves a repository
 * object to the facade type of its family, and ConcurrentIncutPointsForProductInstanceProvider
 * keeps one lockable incremental surfaces-and-points state per model, feeding it changed instances
 * and rebuilding it from scratch after a failure. Shared caches live in concurrent dictionaries,
 * with per-model locks around the mutable state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Pipeline;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.CollectionsObjectPools;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider.Events;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Extensions;

using NonBlocking;

using HandlerH = Prisarix.Extensions.PooledObjectHandler<System.Collections.Generic.HashSet<Eldeza.ModelsRepository.DataProvider.ModelId>>;
using HandlerL = Prisarix.Extensions.PooledObjectHandler<System.Collections.Generic.List<Eldeza.ModelsRepository.DataProvider.ProductInstanceId>>;
using HandlerID = Prisarix.Extensions.PooledObjectHandler<System.Collections.Generic.HashSet<Eldeza.ModelsRepository.DataProvider.ProductInstanceId>>;
using Guard;

namespace Eldeza.Pipeline.BimBlocks
{
    /// <summary>
    /// Caches each input's filtered family ids, so a fresh upstream value invalidates the output
    /// only when the ids matching TFacade actually differ. TFacade serves only as a type token for
    /// selecting facade ids from the schema.
    /// </summary>
    public abstract class ConcurrentFamilyIdsProvider<TId, TFacade> : IConcurrentFamilyIdsProvider<TId>
      where TId : notnull
        
    {
        /// <summary>
        /// Facade ids whose base type is TFacade, fixed at construction; FilterFamilies keeps only
        /// entries under these ids.
        /// </summary>
        private readonly ConstantSet<FamilyFacadeId> _familyIds;
        private readonly IDependencyWithUpdatedState<IConcurrentCalculationBlock<TId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>> _familiesProvider;

        /// <summary>
        /// Last filtered result per input, written by both InvalidateInput and BuildData. Entries
        /// are only added or replaced, never removed, so a cached input is served without asking
        /// the families provider again.
        /// </summary>
        private readonly ConcurrentDictionary<TId, MultipleFamilyIds> _oldFamilies = new();
        protected ConcurrentFamilyIdsProvider(
            IConcurrentFamilyFacadeSchema familyFacadeSchema,
            IDependencyWithUpdatedState<IConcurrentCalculationBlock<TId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>> familiesProvider)
        {
            ThrowIf.Argument.IsNull(familyFacadeSchema);
            ThrowIf.Argument.IsNull(familiesProvider);
            _familyIds = familyFacadeSchema.GetFacadeIdsByBaseType(typeof(TFacade)).ToConstantSet();
            _familiesProvider = familiesProvider;
        }
        public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TId> invalidator)
        {
            ThrowIf.Argument.IsNull(evaluator);
            ThrowIf.Argument.IsNull(invalidator);
            ThrowIf.Argument.IsNull(changedInputsProvider);

            // Only inputs whose upstream family dictionary changed are examined; every other input
            // keeps its cached result.
            var changedInputs = changedInputsProvider.GetChangedInputs(_familiesProvider);
            foreach (var changedInput in changedInputs)
            {
                var (newFamilies, isFresh) = evaluator.GetData(_familiesProvider, changedInput);
                // A value that is not fresh leaves both the cache and the output untouched.
                if (isFresh)
                {
                    // Example: if the cached ids were {A, B} and the new dictionary filters to {A,
                    // B} again, the cached object is kept and nothing is invalidated; if it
                    // filters to {A}, the output is invalidated and {A} is stored.
                    if (CanReuseOldFamilies(changedInput, newFamilies, out var newSuitableFamilies))
                        continue;
                    else
                    {
                        invalidator.InvalidateOutput(changedInput);
                        // Stored after invalidation, so the following BuildData for this input
                        // returns this set straight from the cache.
                        _oldFamilies[changedInput] = newSuitableFamilies;
                    }
                }
            }
        }

        public IReadOnlyCollection<FamilyId> BuildData(TId input, Optional<IReadOnlyCollection<FamilyId>> currentResult, IDependenciesEvaluator evaluator)
        {
            ThrowIf.Argument.IsNull(input);
            ThrowIf.Argument.IsNull(evaluator);

            // A cached result wins over the evaluator, which is why InvalidateInput must refresh
            // the cache before BuildData runs again for a changed input.
            if (_oldFamilies.TryGetValue(input, out var oldFamilies))
                return oldFamilies;

            // The freshness flag is ignored here; whatever value arrives is filtered and cached.
            var (families, _) = evaluator.GetData(_familiesProvider, input);
            var suitableFamilies = FilterFamilies(families);
            _oldFamilies[input] = suitableFamilies;
            return suitableFamilies;
        }
        public void AskForPrefetch(TId input, IPrefetcher evaluator)
        {
            ThrowIf.Argument.IsNull(input);
            ThrowIf.Argument.IsNull(evaluator);

            // Cached inputs need no upstream data, since BuildData will return the cached set.
            if (_oldFamilies.TryGetValue(input, out _))
                return;

            evaluator.AskForPrefetch(_familiesProvider, input);
        }
        private MultipleFamilyIds FilterFamilies(IImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> inputFamilyIds)
        {
            // The result is built from the full dictionary plus the fixed facade id set; the
            // filtering itself happens inside MultipleFamilyIds.
            return new(inputFamilyIds, _familyIds);
        }
        /// <summary>
        /// Decides whether a fresh value can be ignored, and in both branches hands back the newly
        /// filtered ids. With a cached entry it returns true only when the family ids match.
        /// Without one it returns true only when the filtered result is empty, so nothing is
        /// invalidated or cached and a later BuildData computes the value itself.
        /// </summary>
        private bool CanReuseOldFamilies(
            TId changedInput,
            ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> newFamilies,
            [MaybeNullWhen(true)] out MultipleFamilyIds newSuitableFamilies)
        {
            if (_oldFamilies.TryGetValue(changedInput, out var oldFamilies))
            {
                newSuitableFamilies = FilterFamilies(newFamilies);
                if (oldFamilies.HasSameFamilyIdsWith(newSuitableFamilies))
                    return true;
            }
            else
            {
                newSuitableFamilies = FilterFamilies(newFamilies);
                if (newSuitableFamilies.IsEmpty())
                    return true;
            }
            return false;
        }

    }
    /// <summary>
    /// Maps a repository object id to the facade type of the family stored under that id, or to
    /// null when no family is found.
    /// </summary>
    public sealed class ConcurrentFamilyTypeProvider : IConcurrentFamilyTypeProvider
    {
        private readonly IDependency<IConcurrentRepoLastEventsProvider> _repoEventsDependency;
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;
        public ConcurrentFamilyTypeProvider(
            IDependency<IConcurrentRepoLastEventsProvider> repoEventsDependency,
            IConcurrentRepository repository,
            IConcurrentFamilyFacadeSchema familyFacadeSchema)
        {
            ThrowIf.Argument.IsNull(repoEventsDependency);
            ThrowIf.Argument.IsNull(repository);
            ThrowIf.Argument.IsNull(familyFacadeSchema);
            _repoEventsDependency = repoEventsDependency;
            _repository = repository;
            _familyFacadeSchema = familyFacadeSchema;
        }
        public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<RepositoryObjectId> invalidator)
        {

            ThrowIf.Argument.IsNull(changedInputsProvider);
            ThrowIf.Argument.IsNull(evaluator);
            ThrowIf.Argument.IsNull(invalidator);
            // The events dependency has no per-input key, so any change at all triggers a single
            // read of the whole recent event list under the None.Value input.
            if (changedInputsProvider.GetChangedInputs(_repoEventsDependency).Count == 0)
                return;
            var events = evaluator.GetData(_repoEventsDependency, None.Value).ToReadOnly();
            foreach (var change in events)
            {

                // Only item changes in a product's Families reference collection matter. The
                // referenced object's id is invalidated because BuildData looks up families by
                // exactly that id.
                if (change.EventArgs is ReferenceCollectionFieldItemChangedEventArgs eArgs && eArgs.ToFieldId == ProductDataFieldIds.Families)
                {
                    var id = eArgs.ReferencedObjectId.DataObjectId;
                    invalidator.InvalidateOutput(id);
                }
            }
        }

        public Type? BuildData(RepositoryObjectId input, Optional<Type?> currentResult, IDependenciesEvaluator evaluator)
        {
            ThrowIf.Argument.IsNull(input);
            using IRepositoryReadConnection connection = _repository.ReadConnection(false);

            // The read connection is disposed when the method returns; a missing family yields
            // null rather than an exception.
            return connection.TryGetFamily(new FamilyId(input), out var family)
                ? _familyFacadeSchema.GetTypeByFamilyId(family.FamilyDescription.FacadeId)
                : null;
        }

        /// <summary>
        /// Nothing is prefetched, because BuildData reads the repository directly rather than
        /// through a dependency.
        /// </summary>
        public void AskForPrefetch(RepositoryObjectId input, IPrefetcher evaluator)
        { }

    }
    /// <summary>
    /// Computes incut points on surfaces for a product instance from a per-model
    /// SurfacesAndPointsInProduct state that is updated in place rather than rebuilt on every
    /// change.
    /// </summary>
    public sealed class ConcurrentIncutPointsForProductInstanceProvider : IConcurrentIncutPointsForProductInstanceProvider
    {
        private readonly IDependency<IConcurrentCalculationBlock<ProductInstanceId, Optional<ProductInstanceId>>> _previousBlock;
        private readonly IDependency<IConcurrentInstancesInsideProductProvider> _allInstancesInsideProductProvider;
        private readonly IDependency<IConcurrentProductInstanceDescriptionProvider<IInstanceWithLinearVolume>> _linearVolumesProvider;
        private readonly IDependency<IConcurrentProductInstanceDescriptionProvider<IGlobalInstanceWithConnectionDescription>> _connectionPointsProvider;

        /// <summary>
        /// One lockable holder per model, created by BuildData and never removed. A holder whose
        /// state is null must be built from scratch on next use. Locking the holder serializes
        /// BuildData and InvalidateInput for the same model.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<ModelId, LockableSurfacesAndPointsInProduct> _dictionary = new();

        public ConcurrentIncutPointsForProductInstanceProvider(
            IDependency<IConcurrentCalculationBlock<ProductInstanceId, Optional<ProductInstanceId>>> previousBlock,
            IDependency<IConcurrentInstancesInsideProductProvider> allInstancesInsideProductProvider,
            IDependency<IConcurrentProductInstanceDescriptionProvider<IInstanceWithLinearVolume>> linearVolumesProvider,
            IDependency<IConcurrentProductInstanceDescriptionProvider<IGlobalInstanceWithConnectionDescription>> connectionPointsProvider)
        {
            ThrowIf.Argument.IsNull(connectionPointsProvider);
            ThrowIf.Argument.IsNull(linearVolumesProvider);
            ThrowIf.Argument.IsNull(allInstancesInsideProductProvider);
            ThrowIf.Argument.IsNull(previousBlock);
            _previousBlock = previousBlock;
            _allInstancesInsideProductProvider = allInstancesInsideProductProvider;
            _linearVolumesProvider = linearVolumesProvider;
            _connectionPointsProvider = connectionPointsProvider;
        }

        

        public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<ProductInstanceId> invalidator)
        {
            ThrowIf.Argument.IsNull(invalidator);
            ThrowIf.Argument.IsNull(evaluator);
            ThrowIf.Argument.IsNull(changedInputsProvider);
            using HandlerH handler = HashSetPool<ModelId>.Instance.GetHandler(out var productsToInvalidate);

            // Changes in the previous block point an input at a different last instance, so those
            // outputs are invalidated directly without touching the per-model state.
            invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs(_previousBlock));
            // Models whose set of instances changed need their state reconciled.
            productsToInvalidate.AddRange(changedInputsProvider.GetChangedInputs(_allInstancesInsideProductProvider));

            // A changed linear volume invalidates its own output. If its model has a holder, the
            // instance is also marked in the state and the model is scheduled for reconciliation.
            foreach (var newData in changedInputsProvider.GetChangedInputs(_linearVolumesProvider))
            {
                if (TryAddChangedInstance(newData))
                    productsToInvalidate.Add(newData.TopObjectId.ModelId);
                invalidator.InvalidateOutput(newData);
            }
            // Connection point changes reach outputs only through the surfaces that ApplyChanges
            // reports as affected, so no direct invalidation happens here.
            foreach (var newData in changedInputsProvider.GetChangedInputs(_connectionPointsProvider))
            {
                if (TryAddChangedInstance(newData))
                    productsToInvalidate.Add(newData.TopObjectId.ModelId);

            }

            // Each model is processed once, however many of its instances changed, because the
            // hash set drops duplicates.
            foreach (var modelId in productsToInvalidate)
            {
                // Models never built by BuildData have nothing to update; their outputs are
                // computed fresh later.
                if (_dictionary.TryGetValue(modelId, out var lockableSurfacesAndPointsInProduct) == false)
                    continue;

                lock (lockableSurfacesAndPointsInProduct)
                {
                    // A state dropped after an earlier failure is rebuilt on the next BuildData,
                    // so there is nothing to apply.
                    if (lockableSurfacesAndPointsInProduct.SurfacesAndPointsInProduct is null)
                        continue;

                    ApplyChangesAndInvalidateAffectedVolumes(lockableSurfacesAndPointsInProduct, lockableSurfacesAndPointsInProduct.SurfacesAndPointsInProduct, modelId, evaluator, invalidator);
                }
            }
        }
        /// <summary>
        /// Mutable box that serves as both the dictionary value and the lock object, so the state
        /// inside can be swapped to null or to a new instance without replacing the dictionary
        /// entry.
        /// </summary>
        private sealed class LockableSurfacesAndPointsInProduct
        {
            public SurfacesAndPointsInProduct? SurfacesAndPointsInProduct { get; set; }
        }

        public Optional<SurfaceIncutPoints> BuildData(ProductInstanceId input, Optional<Optional<SurfaceIncutPoints>> currentResult, IDependenciesEvaluator evaluator)
        {
            ThrowIf.Argument.IsNull(evaluator);

            // The previous block yields the last instance in the input's sequence. Its model
            // selects the shared state, and its id selects the points returned.
            var prevValue = evaluator.GetData(_previousBlock, input);
            if (!prevValue.HasValue)
                return Optional<SurfaceIncutPoints>.None;

            var lastIdInSequence = prevValue.Value;
            var modelId = lastIdInSequence.TopObjectId.ModelId;

            // Instances without a linear volume return None before any shared state is created or
            // locked.
            if (evaluator.GetData(_linearVolumesProvider, lastIdInSequence).HasValue == false)
                return Optional<SurfaceIncutPoints>.None;


            var allLinearVolumeIds = evaluator.GetData(_allInstancesInsideProductProvider, modelId);
            // GetOrAdd may create a holder whose state is still null;
            // CreateOrUpdateSurfacesAndPointsInProduct fills it in under the lock.
            var lockableSurfacesAndPointsInProduct = _dictionary.GetOrAdd(modelId, _ => new());
            lock (lockableSurfacesAndPointsInProduct)
            {
                // The result is read while the lock is held, so no concurrent invalidation can be
                // modifying the state at the same time.
                return CreateOrUpdateSurfacesAndPointsInProduct(lockableSurfacesAndPointsInProduct, allLinearVolumeIds, evaluator).GetNotEmptySurfaceIncutPointsOrNone(lastIdInSequence);
            }

        }
        public void AskForPrefetch(ProductInstanceId input, IPrefetcher prefetcher)
        {
            ThrowIf.Argument.IsNull(prefetcher);
            // Only the previous block is prefetched, since the other dependencies are keyed by
            // values known only after it is evaluated.
            prefetcher.AskForPrefetch(_previousBlock, input);
        }
        /// <summary>
        /// Returns true whenever the model has a holder, even one whose state is null; the caller
        /// skips null states later.
        /// </summary>
        private bool TryAddChangedInstance(ProductInstanceId id)
        {
            if (_dictionary.TryGetValue(id.TopObjectId.ModelId, out var lockable))
            {
                lock (lockable)
                {
                    if (lockable.SurfacesAndPointsInProduct != null)
                        lockable.SurfacesAndPointsInProduct.AddPossiblyChangedInstance(id);
                }
                return true;
            }
            return false;
        }
        private void ApplyChangesAndInvalidateAffectedVolumes(
            LockableSurfacesAndPointsInProduct lockable,
            SurfacesAndPointsInProduct surfacesAndPointsInProduct,
            ModelId modelId,
            IDependenciesEvaluator evaluator,
            IOutputInvalidator<ProductInstanceId> invalidator)
        {
            using HandlerL linearVolumeIds = ListPool<ProductInstanceId>.Instance.GetHandler(out var affectedPoints);
            // Snapshot of the linear volume ids known before the changes are applied, kept so all
            // of them can be invalidated if ApplyChanges fails partway.
            affectedPoints.AddRange(surfacesAndPointsInProduct.LinearVolumeIds);

            using HandlerID handler = HashSetPool<ProductInstanceId>.Instance.GetHandler(out var affectedSurfaces);
            try
            {
                // ApplyChanges fills affectedSurfaces with the instances whose outputs the changes
                // reached.
                surfacesAndPointsInProduct
                    .ApplyChanges(
                    evaluator.GetData(_allInstancesInsideProductProvider, modelId),
                    new ProductInstanceDescriptionProvider<IInstanceWithLinearVolume>(evaluator, _linearVolumesProvider),
                    new ProductInstanceDescriptionProvider<IGlobalInstanceWithConnectionDescription>(evaluator, _connectionPointsProvider),
                    affectedSurfaces);
            }
            catch
            {
                // Any exception is swallowed here: the state is discarded and every previously
                // known linear volume is invalidated, so each one is rebuilt through BuildData.
                ResetAndInvalidateAllVolumes(lockable, affectedPoints, invalidator);
                return;
            }
            // Reached only when ApplyChanges succeeded, so only the reported surfaces are
            // invalidated.
            invalidator.InvalidateOutputs(affectedSurfaces);
        }
        private static void ResetAndInvalidateAllVolumes(LockableSurfacesAndPointsInProduct lockable, IReadOnlyCollection<ProductInstanceId> linearVolumeIds, IOutputInvalidator<ProductInstanceId> invalidator)
        {
            // A null state makes the next BuildData construct a fresh SurfacesAndPointsInProduct.
            lockable.SurfacesAndPointsInProduct = null;
            invalidator.InvalidateOutputs(linearVolumeIds);
        }
        /// <summary>
        /// Called only under the holder's lock. An existing state is updated in place; otherwise a
        /// new one is built from all instances of the model.
        /// </summary>
        private SurfacesAndPointsInProduct CreateOrUpdateSurfacesAndPointsInProduct(
            LockableSurfacesAndPointsInProduct lockable,
            IReadOnlyCollection<ProductInstanceId> allInstancesInsideProduct,
            IDependenciesEvaluator evaluator)
        {
            var linearVolumesDescriptions = new ProductInstanceDescriptionProvider<IInstanceWithLinearVolume>(evaluator, _linearVolumesProvider);
            var connectionDescriptionsProvider = new ProductInstanceDescriptionProvider<IGlobalInstanceWithConnectionDescription>(evaluator, _connectionPointsProvider);
            if (lockable.SurfacesAndPointsInProduct is not null)
            {
                try
                {
                    lockable.SurfacesAndPointsInProduct
                        .ApplyChanges(allInstancesInsideProduct, linearVolumesDescriptions, connectionDescriptionsProvider);
                }
                catch
                {
                    // Unlike during invalidation, the exception propagates to the caller, but the
                    // state is dropped first so the next call starts from scratch.
                    lockable.SurfacesAndPointsInProduct = null;
                    throw;
                }
            }
            else
                lockable.SurfacesAndPointsInProduct = new SurfacesAndPointsInProduct(allInstancesInsideProduct, linearVolumesDescriptions, connectionDescriptionsProvider);

            return lockable.SurfacesAndPointsInProduct;
        }
    }

    /// <summary>
    /// Fixes the intermediate key of the base aggregation block to ProductInstanceId; all behavior
    /// comes from the base class.
    /// </summary>
    public sealed class ConcurrentInstancesDescriptionsCollector<TInput, TDescription> : ConcurrentListAggregationBlock<TInput, ProductInstanceId, TDescription>
    {
        public ConcurrentInstancesDescriptionsCollector(
            IDependency<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<ProductInstanceId>>> instancesInsideProductProvider,
            IDependency<IConcurrentCalculationBlock<ProductInstanceId, Optional<TDescription>>> instanceDescriptionProvider,
            Func<IReadOnlyCollection<ProductInstanceId>, IEnumerable<TInput>> originalInputSelector)
            : base(instancesInsideProductProvider, instanceDescriptionProvider, originalInputSelector)
        {
            // These checks run only after the base constructor has already received the same
            // arguments.
            ThrowIf.Argument.IsNull(instancesInsideProductProvider);
            ThrowIf.Argument.IsNull(instanceDescriptionProvider);
            ThrowIf.Argument.IsNull(originalInputSelector);

        }
    }


}
