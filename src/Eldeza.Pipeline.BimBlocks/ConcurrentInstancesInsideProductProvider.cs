/*
 * Lists every instance inside a product model, each top instance followed by the instances nested
 * in it, and keeps a cached composition per model so unchanged top instances reuse their earlier
 * inner instances. InvalidateInput first records changed inputs under a change counter, then marks
 * the changed product models and every model that places them as top instances, directly or
 * through other models, as outputs to rebuild. BuildData compares each cached entry's collection
 * version with the recorded change versions to decide whether to collect its inner instances
 * again. Each new composition also carries the instances added and removed since the composition
 * the caller last held.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Pipeline.BasicBlocks;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentInstancesInsideProductProvider : IConcurrentInstancesInsideProductProvider
{
    /// <summary>
    /// These dependencies are passed to the evaluator to read data and to the changed-inputs
    /// provider to find changes; the recorder compares against the nested-instances one by
    /// reference.
    /// </summary>
    private readonly IDependency<IConcurrentProductOfInstanceProvider> _productOfInstanceDependency;
    private readonly IDependency<IConcurrentNestedInstancesOfProductProvider> _nestedInstancesOfProductDependency;
    private readonly IDependency<IConcurrentTopInstancesOfProductProvider> _topInstancesOfProductDependency;
    private readonly IDependency<IConcurrentPrototypeCountProvider> _prototypeCountDependency;
    /// <summary>
    /// Collects the instances inside one top instance, reading its data through whatever evaluator
    /// it is handed.
    /// </summary>
    private readonly IInnerInstancesProvider _innerInstancesProvider;

    // Version counter of input changes. Bumped by RecordChanges and read by BuildData callers,
    // both under _changesSyncRoot.
    private long _changeVersion;

    // version of the last built composition
    private long _lastCompositionVersion;

    // Per‑model / per‑instance version of the last changed input; read by concurrent BuildData callers.
    private readonly object _changesSyncRoot = new();

    /// <summary>
    /// Change version at which each model last changed, either directly or through one of its
    /// instances; compared with InnerInstances.CollectedAtVersion in IsUpToDate.
    /// </summary>
    private readonly Dictionary<ModelId, long>
        _modelChangeVersions = [];

    /// <summary>
    /// Change version at which each instance's prototype-count input last changed.
    /// </summary>
    private readonly Dictionary<RepositoryObjectId, long>
        _instanceChangeVersions = [];

    /// <summary>
    /// Last composition built for each model; BuildData reads it to reuse inner instances and to
    /// compute Added/Removed, then replaces it, with the last writer winning when calls overlap.
    /// </summary>
    private readonly ConcurrentDictionary<ModelId, ProductComposition>
        _compositions = new();

    /// <summary>
    /// Evaluator wrapper handed to the inner instances provider, so that BuildData learns which
    /// models a traversal depended on; BuildData creates one per call and uses it without locking.
    /// </summary>
    private sealed class NestedInstancesReadsRecorder : IDependenciesEvaluator
    {
        private readonly IDependenciesEvaluator _evaluator;
        private readonly IDependency<IConcurrentNestedInstancesOfProductProvider> _nestedInstancesOfProductDependency;
        /// <summary>
        /// Set, so a model read several times in one traversal is recorded once.
        /// </summary>
        private readonly HashSet<ModelId> _traversedModels = [];

        public NestedInstancesReadsRecorder(
            IDependenciesEvaluator evaluator,
            IDependency<IConcurrentNestedInstancesOfProductProvider> nestedInstancesOfProductDependency)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator);
            Guard.ThrowIf.Argument.IsNull(nestedInstancesOfProductDependency);

            _evaluator = evaluator;
            _nestedInstancesOfProductDependency = nestedInstancesOfProductDependency;
        }

        /// <summary>
        /// Clearing here lets one recorder serve several top instances in a row: each take returns
        /// only the models read since the previous take.
        /// </summary>
        public ModelId[] TakeTraversedModels()
        {
            var traversedModels = _traversedModels.ToArray();
            _traversedModels.Clear();
            return traversedModels;
        }

        /// <summary>
        /// Reads through the wrapped evaluator and records the models whose nested instances are read.
        /// </summary>
        public TOutput GetData<TInput, TOutput>(
                IDependency<IConcurrentCalculationBlock<TInput, TOutput>> dependency, TInput input)
        {
            Guard.ThrowIf.Argument.IsNull(dependency);
            Guard.ThrowIf.Argument.IsNull(input);

            // Reference equality picks out this provider's own dependency instance; reads of other
            // dependencies pass through unrecorded.
            if (ReferenceEquals(dependency, _nestedInstancesOfProductDependency) && input is ModelId model)
            {
                _traversedModels.Add(model);
            }

            return _evaluator.GetData(dependency, input);
        }

        /// <summary>
        /// Reads through the updated-state overload are forwarded without being recorded.
        /// </summary>
        public (TOutput, bool) GetData<TInput, TOutput>(
                IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, TOutput>> dependency, TInput input)
        {
            Guard.ThrowIf.Argument.IsNull(dependency);
            Guard.ThrowIf.Argument.IsNull(input);

            return _evaluator.GetData(dependency, input);
        }
    }

    /// <summary>
    /// Immutable snapshot returned from BuildData: members in build order, inner instances keyed by
    /// top instance, and the diff from the composition it followed.
    /// </summary>
    private sealed class ProductComposition : IVersionedComposition<ProductInstanceId>
    {
        /// <summary>
        /// Order is each top instance followed by its inner instances, in the order BuildData
        /// visited them; enumeration follows this list.
        /// </summary>
        private readonly List<ProductInstanceId> _members;

        /// <summary>
        /// Builds a first composition: previous version 0 and empty Added and Removed, as no
        /// earlier composition is compared.
        /// </summary>
        public ProductComposition(
            List<ProductInstanceId> members,
            Dictionary<RepositoryObjectId, InnerInstances> innerInstancesByTopInstance,
            long version)
            : this(members, innerInstancesByTopInstance, version, 0,
                Array.Empty<ProductInstanceId>(), Array.Empty<ProductInstanceId>())
        {
            Guard.ThrowIf.Argument.IsNull(members);
            Guard.ThrowIf.Argument.IsNull(innerInstancesByTopInstance);
        }

        private ProductComposition(
            List<ProductInstanceId> members,
            Dictionary<RepositoryObjectId, InnerInstances> innerInstancesByTopInstance,
            long version,
            long previousVersion,
            IReadOnlyCollection<ProductInstanceId> added,
            IReadOnlyCollection<ProductInstanceId> removed)
        {
            _members = members;
            InnerInstancesByTopInstance = innerInstancesByTopInstance;
            Version = version;
            PreviousVersion = previousVersion;
            Added = added;
            Removed = removed;
        }

        public Dictionary<RepositoryObjectId, InnerInstances> InnerInstancesByTopInstance { get; }
        public long Version { get; }
        public long PreviousVersion { get; }
        public IReadOnlyCollection<ProductInstanceId> Added { get; }

        public IReadOnlyCollection<ProductInstanceId> Removed { get; }

        public int Count => _members.Count;

        /// <summary>
        /// Diffs by top instance. Example: before A:{a1,a2}, C:{c1}; after A:{a2,a3} as a new
        /// record, B:{b1}; then Added holds B, b1 and a3, and Removed holds a1, C and c1.
        /// </summary>
        public ProductComposition CreateNext(List<ProductInstanceId> nextMembers,
            Dictionary<RepositoryObjectId, InnerInstances> nextInnerInstancesByTopInstance, long nextVersion)
        {
            Guard.ThrowIf.Argument.IsNull(nextMembers);
            Guard.ThrowIf.Argument.IsNull(nextInnerInstancesByTopInstance);

            var nextAdded = new List<ProductInstanceId>();
            var nextRemoved = new List<ProductInstanceId>();

            foreach (var (topInstanceId, nestedInstances) in nextInnerInstancesByTopInstance)
            {
                // A top instance absent before counts as added together with all of its inner
                // instances.
                if (!InnerInstancesByTopInstance.TryGetValue(topInstanceId,
                        out var previousInstances))
                {
                    nextAdded.Add(new ProductInstanceId(topInstanceId));
                    nextAdded.AddRange(nestedInstances.Instances);
                }
                else if (!ReferenceEquals(nestedInstances, previousInstances))
                {
                    // A reused cache entry is the same record, so only a freshly collected record
                    // is compared set against set; equal sets then add nothing.
                    AddExcept(nestedInstances.Instances, previousInstances.Instances, nextAdded);
                    AddExcept(previousInstances.Instances, nestedInstances.Instances, nextRemoved);
                }
            }

            // Top instances no longer present count as removed together with their former inner
            // instances.
            foreach (var (topInstanceId, nestedInstances) in InnerInstancesByTopInstance)
            {
                if (!nextInnerInstancesByTopInstance.ContainsKey(topInstanceId))
                {
                    nextRemoved.Add(new ProductInstanceId(topInstanceId));
                    nextRemoved.AddRange(nestedInstances.Instances);
                }
            }

            return new ProductComposition(
                nextMembers,
                nextInnerInstancesByTopInstance,
                nextVersion,
                Version,
                nextAdded,
                nextRemoved);
        }

        /// <summary>
        /// Answers from the dictionary rather than the member list: a member with an empty context
        /// matches when its top object is present, any other member must be in that top object's
        /// inner set.
        /// </summary>
        public bool Contains(ProductInstanceId member) => InnerInstancesByTopInstance.TryGetValue(member.TopObjectId,
                                                              out var innerInstances) && (member.IsContextEmpty ||
                                                              innerInstances.Instances.Contains(member));

        IEnumerator<ProductInstanceId> IEnumerable<ProductInstanceId>.GetEnumerator() =>
                _members.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() =>
                _members.GetEnumerator();


        /// <summary>
        /// Appends the members of source that excluded lacks, in source's enumeration order.
        /// </summary>
        private static void AddExcept(
                IReadOnlySet<ProductInstanceId> source,
                IReadOnlySet<ProductInstanceId> excluded,
                List<ProductInstanceId> target)
        {
            foreach (var member in source)
                if (!excluded.Contains(member))
                    target.Add(member);
        }
    }

    /// <summary>
    /// Cached inner instances of one top instance: ProductOfInstance is the product model it was
    /// listed under, and TraversedModels with CollectedAtVersion let IsUpToDate decide whether the
    /// cache still holds.
    /// </summary>
    private sealed record InnerInstances(
        IReadOnlySet<ProductInstanceId> Instances,
        ModelId ProductOfInstance,
        ModelId[] TraversedModels,
        long CollectedAtVersion
    );

    public ConcurrentInstancesInsideProductProvider(
        IDependency<IConcurrentNestedInstancesOfProductProvider> nestedInstancesOfProductDependency,
        IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
        IDependency<IConcurrentPrototypeCountProvider> prototypeCountDependency,
        IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceDependency,
        IInnerInstancesProvider innerInstancesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(nestedInstancesOfProductDependency);
        Guard.ThrowIf.Argument.IsNull(topInstancesOfProductDependency);
        Guard.ThrowIf.Argument.IsNull(productOfInstanceDependency);
        Guard.ThrowIf.Argument.IsNull(innerInstancesProvider);
        Guard.ThrowIf.Argument.IsNull(prototypeCountDependency);

        _nestedInstancesOfProductDependency = nestedInstancesOfProductDependency;
        _topInstancesOfProductDependency = topInstancesOfProductDependency;
        _prototypeCountDependency = prototypeCountDependency;
        _innerInstancesProvider = innerInstancesProvider;
        _productOfInstanceDependency = productOfInstanceDependency;
    }

    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<ModelId> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator);
        Guard.ThrowIf.Argument.IsNull(evaluator);
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

        // Versions are bumped before outputs are invalidated, so the rebuilds that follow see the
        // new changes in IsUpToDate.
        RecordChanges(changedInputsProvider);

        // Products whose nested instances changed, plus the models of instances whose prototype
        // count changed; duplicates are dropped by the set below.
        var productModelsToRebuild =
                changedInputsProvider.GetChangedInputs(_nestedInstancesOfProductDependency)
                        .Concat(GetProductsWithChangedNestedPrototypedInstances(changedInputsProvider));
        var outputsToInvalidate = new HashSet<ModelId>();
        // Depth-first walk up the placement chain. Example: product P placed as a top instance in
        // model M, and M placed in N, yields {P, M, N}; a cycle ends because a model already in
        // the set is skipped.
        var modelsStack = new Stack<ModelId>(productModelsToRebuild);
        while (modelsStack.Any())
        {
            var model = modelsStack.Pop();
            if (!outputsToInvalidate.Add(model))
                continue;
            // models holding top instances of this product are affected as well;
            // each model is visited only once
            var topObjectsOfTheTargetModel =
                    evaluator.GetData(_topInstancesOfProductDependency, model);
            foreach (var topInstanceId in topObjectsOfTheTargetModel)
                modelsStack.Push(topInstanceId.ModelId);
        }

        invalidator.InvalidateOutputs(outputsToInvalidate);
    }

    public IReadOnlyCollection<ProductInstanceId> BuildData(
        ModelId input,
        Optional<IReadOnlyCollection<ProductInstanceId>> currentResult,
        IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator);

        // Pairs of product model and the top instances listed under it; the count only sizes the
        // collections.
        var nestedInstancesOfProduct = evaluator.GetData(_nestedInstancesOfProductDependency, input);
        var nestedInstancesCount = nestedInstancesOfProduct.NestedInstancesCount();
        var members = new List<ProductInstanceId>(nestedInstancesCount);
        // Absent on the first build for this model, in which case every top instance is collected.
        _compositions.TryGetValue(input, out var lastBuilt);
        var innerInstancesByTopInstance =
                new Dictionary<RepositoryObjectId, InnerInstances>(nestedInstancesCount);

        // Take the change version before the traversal, so inputs changed during the traversal
        // get a newer version and cause a rebuild later (see ReadChangeVersion).
        var collectedAtVersion = ReadChangeVersion();

        ConcurrentInstancesInsideProductProvider.NestedInstancesReadsRecorder? innerInstancesReadsRecorder = null;

        // The product model of each pair is kept with the cache entry, so IsUpToDate rejects an
        // instance that is later listed under another product.
        foreach (var (productModelId, instancesOfProduct) in nestedInstancesOfProduct)
        {
            foreach (var instance in instancesOfProduct)
            {
                var productMember = new ProductInstanceId(instance);

                members.Add(productMember);

                InnerInstances cachedInnerInstances;
                // Collect again when there is no earlier composition, no entry for this instance,
                // or the entry is stale.
                if (lastBuilt == null ||
                    !lastBuilt.InnerInstancesByTopInstance.TryGetValue(instance,
                        out cachedInnerInstances) ||
                    !IsUpToDate(cachedInnerInstances, productModelId, instance))
                {
                    // create the recorder on first need and reuse it afterwards
                    innerInstancesReadsRecorder ??=
                        new NestedInstancesReadsRecorder(evaluator, _nestedInstancesOfProductDependency);
                    // All inner instances collected in this call share the version read before the
                    // loop, even when earlier ones took a long time.
                    cachedInnerInstances = CollectInnerInstances(productMember, productModelId,
                        innerInstancesReadsRecorder, collectedAtVersion);
                }

                innerInstancesByTopInstance[instance] = cachedInnerInstances;
                members.AddRange(cachedInnerInstances.Instances);
            }
        }

        // A counter separate from the change version, incremented atomically so overlapping builds
        // get distinct composition versions.
        var version = Interlocked.Increment(ref _lastCompositionVersion);

        // A diff is only meaningful against what the caller holds, so it is computed only when the
        // current result is the cached composition itself; otherwise the new composition starts
        // with empty diffs.
        var result = IsLastBuiltComposition(currentResult, lastBuilt)
                ? lastBuilt.CreateNext(members, innerInstancesByTopInstance, version)
                : new ProductComposition(members,
                    innerInstancesByTopInstance,
                    version);
        _compositions[input] = result;

        return result;
    }

    public void AskForPrefetch(ModelId input, IPrefetcher evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator);

        // Prefetches only the nested instances of the requested model; inner instances are read
        // later during BuildData.
        evaluator.AskForPrefetch(_nestedInstancesOfProductDependency, input);
    }

    private static bool IsLastBuiltComposition(
        Optional<IReadOnlyCollection<ProductInstanceId>> currentResult,
        [NotNullWhen(true)]ProductComposition? lastBuilt)
    {
        // NotNullWhen lets the caller use lastBuilt without a null check when this returns true.
        return lastBuilt != null &&
               currentResult is { HasValue: true, Value: var current } &&
               ReferenceEquals(current, lastBuilt);
    }

    private IEnumerable<ModelId> GetProductsWithChangedNestedPrototypedInstances(
        IChangedInputsProvider changedInputsProvider)
    {
        var changedDimensions =
                changedInputsProvider.GetChangedInputs(_prototypeCountDependency);
        // Lazily maps each changed prototype-count input to the model holding it; one model can be
        // yielded more than once.
        foreach (var changedDimension in changedDimensions)
            yield return changedDimension.DataObjectId.ModelId;
    }

    /// <summary>
    /// All changes passed in one call share a single new version; a prototype-count change marks
    /// both its instance and that instance's model.
    /// </summary>
    private void RecordChanges(IChangedInputsProvider changedInputsProvider)
    {
        var changedNestedProductModels = changedInputsProvider.GetChangedInputs(_nestedInstancesOfProductDependency);
        var changedInstanceIds = changedInputsProvider.GetChangedInputs(_prototypeCountDependency);
        // Without changes the counter is not bumped, so cached entries stay valid.
        if (changedNestedProductModels.Count == 0 && changedInstanceIds.Count == 0)
            return;

        lock (_changesSyncRoot)
        {
            _changeVersion++;
            foreach (var changedProduct in changedNestedProductModels)
                _modelChangeVersions[changedProduct] = _changeVersion;

            foreach (var changedInstanceId in changedInstanceIds)
            {
                _instanceChangeVersions[changedInstanceId.DataObjectId] = _changeVersion;
                _modelChangeVersions[changedInstanceId.DataObjectId.ModelId] = _changeVersion;
            }
        }
    }

    // Reads the change version under the changes lock, so it is ordered with the updates
    // that RecordChanges makes.
    private long ReadChangeVersion()
    {
        lock (_changesSyncRoot)
        {
            return _changeVersion;
        }
    }

    /// <summary>
    /// An entry stays valid while nothing it depends on changed after its collection; the
    /// comparison is strict because a change stamped with the collection version was recorded no
    /// later than the version read. Example: collected at 5, a traversed model later marked 6, so
    /// the entry is collected again.
    /// </summary>
    private bool IsUpToDate(InnerInstances innerInstances, ModelId productOfInstance, RepositoryObjectId instance)
    {
        var cachedProductId = innerInstances.ProductOfInstance;
        // The instance now appears under a different product model than when it was cached.
        if (!cachedProductId.Equals(productOfInstance))
            return false;

        lock (_changesSyncRoot)
        {
            if (_instanceChangeVersions.TryGetValue(instance, out var changeVersion) &&
                changeVersion > innerInstances.CollectedAtVersion)
                return false;

            // Any model read during the original traversal, including nested products, invalidates
            // the entry when it changed later.
            foreach (var relatedModel in innerInstances.TraversedModels)
                if (_modelChangeVersions.TryGetValue(relatedModel, out var modelChangeVersion) &&
                    modelChangeVersion > innerInstances.CollectedAtVersion)
                    return false;
        }

        return true;
    }

    private InnerInstances CollectInnerInstances(ProductInstanceId instance, ModelId productOfInstance,
        NestedInstancesReadsRecorder recorder, long versionBeforeTraversal)
    {
        // The recorder takes the evaluator's place here, so every nested-instances read made by
        // the provider is noted.
        var innerInstances = _innerInstancesProvider.GetInstancesInInstance(instance, recorder,
            _productOfInstanceDependency, _nestedInstancesOfProductDependency, _prototypeCountDependency);

        // Taking the traversed models right after the traversal attributes to this instance only
        // the models read for it.
        return new InnerInstances(innerInstances, productOfInstance, recorder.TakeTraversedModels(), versionBeforeTraversal);
    }
}
