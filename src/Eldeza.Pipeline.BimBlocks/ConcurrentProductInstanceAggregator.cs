/*
 * Folds a per-instance source value along the chain of product instances leading to a requested
 * instance, starting from a fixed initial value, and caches each intermediate result so that paths
 * sharing a prefix reuse it. BuildData turns the instance into a root-first path, fetches the
 * source of the first uncached element ahead of time, then walks the path under a build lock,
 * reusing cached entries and adding new ones. Each cache entry records the instances built on top
 * of it, so InvalidateInput can remove a changed instance and everything derived from it. Because
 * invalidation only takes the short cache lock, it can run in the middle of a build; the build
 * then notices the missing entry and starts the path again.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Pipeline;

namespace Eldeza.Pipeline.BimBlocks
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.ExceptionServices;

    public sealed class ConcurrentProductInstanceAggregator<TSource, TAggregatedData>
        : IConcurrentProductInstanceAggregator<TSource, TAggregatedData>
    {
        /// <summary>
        /// Supplies each instance's own source value, which is None when the instance contributes
        /// nothing to the fold.
        /// </summary>
        private readonly IDependency<IConcurrentCalculationBlock<ProductInstanceId, Optional<TSource>>>
            _productInstanceDataDependency;

        private readonly TAggregatedData _initialValue;
        /// <summary>
        /// Called as aggregator(source, parentAggregate); the result becomes the parent aggregate
        /// for the next element of the path.
        /// </summary>
        private readonly Func<TSource, TAggregatedData, TAggregatedData> _aggregator;

        /// <summary>
        /// Held only briefly around each cache read or write, and shared with InvalidateInput, so
        /// invalidation can happen between the steps of a build.
        /// </summary>
        private readonly object _dependenciesModifyLock = new();
        /// <summary>
        /// Lets only one BuildData walk a path at a time; it does not block invalidation.
        /// </summary>
        private readonly object _buildingLock = new();

        /// <summary>
        /// Data is None either when the fold produced None or when the entry is a placeholder for a
        /// build in progress; Dependents are the ids that were built with this entry as their
        /// parent.
        /// </summary>
        private readonly Dictionary<ProductInstanceId, (Optional<TAggregatedData> Data, HashSet<ProductInstanceId> Dependents)>
            _builtData = new();

        public ConcurrentProductInstanceAggregator(
            IDependency<IConcurrentCalculationBlock<ProductInstanceId, Optional<TSource>>>
                productInstanceDataDependency,
            TAggregatedData initialValue,
            Func<TSource, TAggregatedData, TAggregatedData> aggregator)
        {
            Guard.ThrowIf.Argument.IsNull(aggregator, nameof(aggregator));
            Guard.ThrowIf.Argument.IsNull(initialValue, nameof(initialValue));
            Guard.ThrowIf.Argument.IsNull(productInstanceDataDependency, nameof(productInstanceDataDependency));

            _productInstanceDataDependency = productInstanceDataDependency;
            _initialValue = initialValue;
            _aggregator = aggregator;
        }

        public void InvalidateInput(
            IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator,
            IOutputInvalidator<ProductInstanceId> invalidator)
        {
            Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
            Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

            var changedInputs = changedInputsProvider
                .GetChangedInputs<ProductInstanceId, Optional<TSource>>(_productInstanceDataDependency);

            if (changedInputs.Count == 0)
                return;

            // Uses an explicit stack instead of recursion and walks down the recorded dependents;
            // an id that is reached twice is reported again, but the second time nothing is
            // removed.
            var toInvalidate = new Stack<ProductInstanceId>();

            foreach (var id in changedInputs)
                toInvalidate.Push(id);

            lock (_dependenciesModifyLock)
            {
                while (toInvalidate.TryPop(out var id))
                {
                    // Reported for every changed id, even one that was never cached.
                    invalidator.InvalidateOutput(id);

                    // Removing the entry is what a concurrent build detects in TryPrepareBuild or
                    // TryPushData, which makes it retry.
                    if (_builtData.Remove(id, out var data))
                    {
                        foreach (var dependent in data.Dependents)
                            toInvalidate.Push(dependent);
                    }
                }
            }
        }

        public Optional<TAggregatedData> BuildData(ProductInstanceId input, Optional<Optional<TAggregatedData>> currentResult,
            IDependenciesEvaluator evaluator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

            var outputData = Optional<TAggregatedData>.None;
            var inputs = GetInstancesPath(input);

            // Evaluated before taking the build lock, so fetching the first missing element's
            // source can overlap another build.
            var precomputedSource = PrecomputeSource(evaluator, inputs);

            lock (_buildingLock)
            {
                // Repeats until a pass completes without its cache entries being removed by a
                // concurrent invalidation.
                while (true)
                {
                    var (built, data) = TryBuildPathData(evaluator, inputs, precomputedSource);
                    // Later passes fetch from the evaluator, because the cache may have changed
                    // and the precomputed index may no longer be the right one.
                    precomputedSource = null;

                    if (built)
                    {
                        outputData = data;
                        break;
                    }
                }
            }

            return outputData;
        }

        private PrecomputedSource? PrecomputeSource(IDependenciesEvaluator evaluator, List<ProductInstanceId> ids)
        {
            // -1 means there is nothing to precompute.
            int pathIndex = FindPathIndexToBuildFirst(ids);

            if (pathIndex < 0)
                return null;

            try
            {
                var source = evaluator.GetData(
                    _productInstanceDataDependency,
                    ids[pathIndex]);

                return new PrecomputedSource(pathIndex, source);
            }
            catch (Exception ex)
            {
                // Capturing the exception rather than throwing here means it surfaces only if the
                // build actually reaches this element, and its original stack trace is kept.
                var edi = ExceptionDispatchInfo.Capture(ex);
                return new PrecomputedSource(pathIndex, Optional<TSource>.None, edi);
            }
        }

        private int FindPathIndexToBuildFirst(List<ProductInstanceId> ids)
        {
            lock (_dependenciesModifyLock)
            {
                for (int i = 0; i < ids.Count; i++)
                {
                    if (!_builtData.TryGetValue(ids[i], out var data))
                        return i;

                    // A None entry (a None result or a placeholder) makes every later element None
                    // without its source being read, so nothing after it is worth fetching.
                    if (!data.Data.HasValue)
                        break;
                }
            }

            return -1;
        }

        private readonly struct PrecomputedSource
        {
            private readonly Optional<TSource> _source;
            private readonly ExceptionDispatchInfo? _failure;

            public PrecomputedSource(
                int pathIndex,
                Optional<TSource> source,
                ExceptionDispatchInfo? failure = null)
            {
                PathIndex = pathIndex;
                _source = source;
                _failure = failure;
            }

            public int PathIndex { get; }

            public Optional<TSource> GetSource()
            {
                // Rethrows the captured exception with its original stack trace instead of
                // returning a value.
                _failure?.Throw();
                return _source;
            }
        }

        private (bool Built, Optional<TAggregatedData> Data) TryBuildPathData(
            IDependenciesEvaluator evaluator,
            List<ProductInstanceId> ids,
            PrecomputedSource? precomputedSource)
        {
            var currentData = Optional<TAggregatedData>.None;

            for (int i = 0; i < ids.Count; i++)
            {
                var id = ids[i];

                if (TryGetExistingData(id, out var data))
                    currentData = data;
                else
                {
                    // Fails if the parent entry was invalidated after the previous step, which
                    // abandons this pass.
                    if (!TryPrepareBuild(ids, i, out var parentData))
                        return (Built: false, Data: default);

                    var aggregatedData = Optional<TAggregatedData>.None;

                    // A None parent gives None without consulting the source. A None source also
                    // gives None, so the chain stays None from that point on.
                    if (parentData.HasValue)
                    {
                        // For example, with path [A, B, C], A cached with value 5 and B missing,
                        // the precomputed index is 1. B then gets aggregator(sourceB, 5), and C is
                        // read through the evaluator.
                        Optional<TSource> source = precomputedSource is { PathIndex: var pi } && pi == i
                            ? precomputedSource.Value.GetSource()
                            : evaluator.GetData(_productInstanceDataDependency, id);

                        if (source.HasValue)
                            aggregatedData = _aggregator(source!.Value, parentData!.Value);
                    }

                    // False if the placeholder was removed while the source was being fetched.
                    if (!TryPushData(id, aggregatedData))
                        return (Built: false, Data: default);

                    currentData = aggregatedData;
                }
            }

            return (true, currentData);
        }
        private bool TryGetExistingData(ProductInstanceId id, out Optional<TAggregatedData> lastData)
        {
            lock (_dependenciesModifyLock)
            {
                if (_builtData.TryGetValue(id, out var tuple))
                {
                    lastData = tuple.Data;
                    return true;
                }
            }

            lastData = Optional<TAggregatedData>.None;
            return false;
        }

        private bool TryPrepareBuild(List<ProductInstanceId> path, int currentIndex, out Optional<TAggregatedData> parentData)
        {
            var currentId = path[currentIndex];

            lock (_dependenciesModifyLock)
            {
                // The first element of the path has no parent entry, so it folds onto the initial
                // value.
                if (currentIndex == 0)
                    parentData = _initialValue;
                else
                {
                    var parentPath = path[currentIndex - 1];


                    if (!_builtData.TryGetValue(parentPath, out var tuple))
                    {
                        parentData = default;
                        return false;
                    }

                    parentData = tuple.Data;
                    // Registers the child before it has any data, so invalidating the parent also
                    // removes the child's placeholder or result.
                    tuple.Dependents.Add(currentId);
                }

                // A None placeholder; TryPushData later replaces its Data and keeps the
                // Dependents.
                _builtData[currentId] = (Optional<TAggregatedData>.None, new HashSet<ProductInstanceId>());
            }

            return true;
        }

        private bool TryPushData(ProductInstanceId id, Optional<TAggregatedData> data)
        {
            lock (_dependenciesModifyLock)
            {
                if (!_builtData.TryGetValue(id, out var tuple))
                    return false;

                _builtData[id] = (data, tuple.Dependents);
            }

            return true;
        }

        /// <summary>
        /// For example, if X's bottom instance is Y, Y's is Z, and Z's context is empty, the result
        /// is [Z, Y, X]: the requested id is always last.
        /// </summary>
        private static List<ProductInstanceId> GetInstancesPath(ProductInstanceId id)
        {
            // The capacity assumes the path holds the root path length plus the requested id.
            List<ProductInstanceId> path = new(id.ContextId.RootPathId.Length + 1) { id };

            while (!id.ContextId.IsEmpty())
            {
                id = id.GetBottomInstanceId();
                path.Add(id);
            }

            path.Reverse();

            return path;
        }

        public void AskForPrefetch(ProductInstanceId input, IPrefetcher evaluator)
        {
        }
    }
}
