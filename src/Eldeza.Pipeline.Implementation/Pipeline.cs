/*
 * Runs a graph of block controllers. The constructor turns the dependency map into index arrays,
 * computes a topological build order grouped by priority, stamps each block's OrderNumber and
 * enqueues every block's build items on a ConcurrentPipelineScheduler. Invalidate pauses the
 * scheduler and counts how often each block downstream of the changed ones will be reached. It
 * then walks that subgraph on the thread pool, so each block's OnDependenciesInputsInvalidated
 * runs only after all of its reached predecessors, and finally enqueues a full build again. The
 * optional tact tracker is told of each phase, and disposal stops the scheduler before disposing
 * the blocks.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Pipeline.Implementation.Building;
using Eldeza.Pipeline.Implementation.Diagnostics;
using Eldeza.Pipeline.Implementation.PipelineGraphExport;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;
using System.Diagnostics;

namespace Eldeza.Pipeline.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Pipeline : Disposable, IPipeline
    {
        private const string PipelineDiagnosticPrefix = "[PIPELINE]";
        /// <summary>
        /// Capacity of _traversalCache, which keeps reach counts per set of changed blocks so that
        /// a repeated invalidation of the same set can skip the graph walk.
        /// </summary>
        private const int TraversalCacheCapacity = 32;
        private readonly IReadOnlyDictionary<IBlockController, IReadOnlyList<IBlockController>> _dependentBlocksMap;
        /// <summary>
        /// Blocks in ReversedDependenciesList order; every index-based array in this class is
        /// indexed by position in this array.
        /// </summary>
        private readonly IBlockController[] _blocks;
        private readonly Dictionary<IBlockController, int> _blockIndexes;
        /// <summary>
        /// For each block index, the indexes of the blocks listed as its dependents; the graph is
        /// walked only through these arrays.
        /// </summary>
        private readonly int[][] _dependentBlockIndexes;
        /// <summary>
        /// Per block, the decrements still needed before its invalidation is queued; filled before
        /// each invalidation wave, and the wave brings it back to zero.
        /// </summary>
        private readonly int[] _pendingInvalidationCounts;
        /// <summary>
        /// Blocks paired with their position in the priority-grouped order; that position is both
        /// the block's OrderNumber and the key given to the scheduler.
        /// </summary>
        private readonly ConstantList<(IBlockController item, int index)> _buildOrder;
        /// <summary>
        /// Shared work stack for CountReaches, used from the constructor and from Invalidate, whose
        /// calls are serialized by _pipelineInvalidationEvent.
        /// </summary>
        private readonly Stack<int> _traversalStack = new();
        private readonly ConcurrentPipelineScheduler _scheduler;
        private readonly ConcurrentPipelineTactTracker? _tactTracker;
        private readonly InvalidationTraversalCache _traversalCache = new(TraversalCacheCapacity);
        /// <summary>
        /// Starts signalled so the first Invalidate passes; being auto-reset, it lets one
        /// Invalidate run at a time, and Invalidate's finally block signals it again.
        /// </summary>
        private readonly AutoResetEvent _pipelineInvalidationEvent = new(true);

        public Pipeline(PipelineBuildingParameters pipelineBuildingParameters)
        {
            Guard.ThrowIf.Argument.IsNull(pipelineBuildingParameters);
            this._dependentBlocksMap = pipelineBuildingParameters.DependentBlocksMap;
            _blocks = pipelineBuildingParameters.ReversedDependenciesList.ToArray();
            // Throws if the list holds the same block twice, since Dictionary.Add rejects
            // duplicate keys.
            _blockIndexes = CreateBlockIndexes(_blocks);
            _dependentBlockIndexes = CreateDependentBlockIndexes(_blocks, _blockIndexes, _dependentBlocksMap);
            _pendingInvalidationCounts = new int[_blocks.Length];

            if (pipelineBuildingParameters.DiagnosticsListener is not null)
            {
                _tactTracker = new ConcurrentPipelineTactTracker(
                    pipelineBuildingParameters.DiagnosticsListener,
                    pipelineBuildingParameters.WorkCounters);
            }

            // The tracker's OnQueueDrained is handed to the scheduler only when diagnostics are
            // on; otherwise null is passed.
            _scheduler = new ConcurrentPipelineScheduler(
                _tactTracker is null ? null : new Action(_tactTracker.OnQueueDrained));
            _buildOrder = CreateBuildOrder();
            SetOrdersForBlocks(_buildOrder);

        _tactTracker?.OnInitialBuildStarted();
            // The initial build is enqueued between Pause and Resume, the same bracket Invalidate
            // uses, and the tracker gets the queued count at each step.
            _scheduler.Pause();
            _tactTracker?.OnPaused(_scheduler.QueuedTaskCount);
            ScheduleBuild();
            _tactTracker?.OnBuildScheduled(_scheduler.QueuedTaskCount);
            _scheduler.Resume();
            _tactTracker?.OnResumed();
        }

        #region Infrastructure
        private static Dictionary<IBlockController, int> CreateBlockIndexes(IBlockController[] blocks)
        {
            var blockIndexes = new Dictionary<IBlockController, int>(blocks.Length);
            for (var index = 0; index < blocks.Length; index++)
            {
                blockIndexes.Add(blocks[index], index);
            }

            return blockIndexes;
        }

        private static int[][] CreateDependentBlockIndexes(
            IEnumerable<IBlockController> blocks,
            IReadOnlyDictionary<IBlockController, int> blockIndexes,
            IReadOnlyDictionary<IBlockController, IReadOnlyList<IBlockController>> dependentBlocksMap)
        {
            // A block with no entry in the map gets an empty array; a dependent that is not among
            // the blocks makes the indexer throw KeyNotFoundException.
            return blocks.Select(
                    block => dependentBlocksMap.TryGetValue(block, out var dependentBlocks)
                        ? dependentBlocks.Select(dependentBlock => blockIndexes[dependentBlock]).ToArray()
                        : [])
                .ToArray();
        }

        private static void SetOrdersForBlocks(ConstantList<(IBlockController item, int index)> buildOrder)
        {
            foreach (var (item, index) in buildOrder)
            {
                item.OrderNumber = index;
            }
        }

        /// <summary>
        /// Topological sort of the blocks with no dependencies, then stable grouping by priority:
        /// AboveNormal, then Normal, then BelowNormal, keeping topological order inside each group.
        /// </summary>
        private ConstantList<(IBlockController item, int index)> CreateBuildOrder()
        {
            // Roots are blocks whose DependenciesCount is zero; they seed both the reach count and
            // the queue.
            var zeroCountIndexes = Enumerable.Range(start: 0, _blocks.Length)
                .Where(blockIndex => _blocks[blockIndex].DependenciesCount == 0)
                .ToArray();
            var pendingCounts = new int[_blocks.Length];
            // For each non-root block, pendingCounts ends up holding how many reached predecessors
            // point to it, which is how many decrements it needs before being queued. For A→B,
            // A→C, B→C with root A, the counts are A 1, B 1, C 2. Dequeuing A takes B to 0 and C
            // to 1, then dequeuing B takes C to 0, so the order is A, B, C. Blocks not reachable
            // from a root never enter the order.
            CountReaches(zeroCountIndexes, pendingCounts, out var reachedBlockCount);
            var unsortedBlocks = new List<IBlockController>();
            var blocksWithNoDependencies = new Queue<int>(zeroCountIndexes);

            while (blocksWithNoDependencies.TryDequeue(out var currentBlockIndex))
            {
                unsortedBlocks.Add(_blocks[currentBlockIndex]);

                foreach (var dependentBlockIndex in _dependentBlockIndexes[currentBlockIndex])
                {
                    var updatedValue = --pendingCounts[dependentBlockIndex];
                    // A count below zero would mean more decrements than counted edges, so the
                    // guard throws.
                    Guard.ThrowIf.Variable.Negative(updatedValue);
                    if (updatedValue == 0)
                    {
                        blocksWithNoDependencies.Enqueue(dependentBlockIndex);
                    }
                }
            }

            // Where and Concat keep the topological order inside each priority group.
            var firstList = unsortedBlocks.Where(b => b.Priority == BlockPriority.AboveNormal);
            var secondList = unsortedBlocks.Where(b => b.Priority == BlockPriority.Normal);
            var thirdList = unsortedBlocks.Where(b => b.Priority == BlockPriority.BelowNormal);

            return firstList
                .Concat(secondList)
                .Concat(thirdList)
                .Select((controller, i) => (item: controller, index: i))
                .ToConstantList();
        }

        public void Invalidate(IReadOnlyList<IBlockController> changedControllers)
        {
            Guard.ThrowIf.Argument.IsNull(changedControllers);

            // The timestamp is taken before waiting on the event, so time spent waiting for a
            // previous Invalidate is included in what the tracker receives.
            var invalidationStartedAt = _tactTracker is null ? 0 : Stopwatch.GetTimestamp();
            _pipelineInvalidationEvent.WaitOne();
            _tactTracker?.OnInvalidationStarted(invalidationStartedAt, changedControllers.Count);
            _scheduler.Pause();
            try
            {
                _tactTracker?.OnPaused(_scheduler.QueuedTaskCount);
                // Throws KeyNotFoundException for a controller that is not part of this pipeline.
                var changedBlockIndexes = GetBlockIndexes(changedControllers);
                FillPendingInvalidationCounts(changedBlockIndexes, out var reachedBlockCount);
                _tactTracker?.OnGraphTraversed();
                // This thread holds the initial count of 1, so the event cannot reach zero while
                // the first work items are still being queued; Signal drops it, and Wait returns
                // once every queued item has signalled.
                using var countdownEvent = new CountdownEvent(1);
                // With A→B, A→C, B→C and A changed, the counts are A 1, B 1, C 2. A is queued at
                // once; its item takes B to 0 and C to 1, and B's item takes C to 0. So C is
                // invalidated only after both A and B.
                MarkAsReadyAndScheduleInvalidation(changedBlockIndexes, countdownEvent);
                countdownEvent.Signal();
                countdownEvent.Wait();
                _tactTracker?.OnInvalidationWaveFinished(reachedBlockCount);
                _tactTracker?.OnInvalidationChecked();
                
            // Once every reached block is invalidated, build items for all blocks are enqueued
            // again, not only for the invalidated ones.
            ScheduleBuild();
                _tactTracker?.OnBuildScheduled(_scheduler.QueuedTaskCount);
            }
            finally
            {
                // Resume and Set run in finally, so an exception neither leaves the scheduler
                // paused nor blocks the next Invalidate.
                _scheduler.Resume();
                _tactTracker?.OnResumed();
                _pipelineInvalidationEvent.Set();
        }
        }

        /// <summary>
        /// Calls OnAskForPrefetch on every block in _blocks order; ScheduleBuild does this before
        /// enqueuing any build items.
        /// </summary>
        private void AskForPrefetch()
        {
            foreach (var block in _blocks)
            {
                block.OnAskForPrefetch();
            }
        }

        private int[] GetBlockIndexes(IReadOnlyList<IBlockController> blocks)
        {
            var blockIndexes = new int[blocks.Count];
            for (var index = 0; index < blocks.Count; index++)
            {
                blockIndexes[index] = _blockIndexes[blocks[index]];
            }

            return blockIndexes;
        }

        private void FillPendingInvalidationCounts(
            int[] changedBlockIndexes,
            out int reachedBlockCount)
        {
            // The counts depend only on the fixed graph and the start indexes, so a cached result
            // for the same changed set is copied back instead of walking again. They must be
            // refilled on every call because the previous wave left them at zero.
            if (_traversalCache.TryRestore(
                    changedBlockIndexes,
                    _pendingInvalidationCounts,
                    out reachedBlockCount))
            {
                return;
            }

            CountReaches(changedBlockIndexes, _pendingInvalidationCounts, out reachedBlockCount);
            _traversalCache.Add(changedBlockIndexes, _pendingInvalidationCounts, reachedBlockCount);
        }

        /// <summary>
        /// Depth-first walk: each push adds one to the target's count, but a block is expanded only
        /// on its first visit. A block's final count is therefore one per edge from a reached
        /// block, plus one if it is a start block. reachedBlockCount counts distinct blocks, and a
        /// start index listed twice counts twice.
        /// </summary>
        private void CountReaches(
            ReadOnlySpan<int> startBlockIndexes,
            int[] reachCounts,
            out int reachedBlockCount)
        {
            _traversalStack.Clear();
            // The target is cleared first because counts are built up by increments.
            Array.Clear(reachCounts);

            foreach (var blockIndex in startBlockIndexes)
            {
                _traversalStack.Push(blockIndex);
            }

            reachedBlockCount = 0;
            while (_traversalStack.TryPop(out var currentBlockIndex))
            {
                ++reachCounts[currentBlockIndex];
                if (reachCounts[currentBlockIndex] > 1)
                {
                    continue;
                }

                ++reachedBlockCount;
                foreach (var dependentBlockIndex in _dependentBlockIndexes[currentBlockIndex])
                {
                    _traversalStack.Push(dependentBlockIndex);
                }
            }
        }

        private void MarkAsReadyAndScheduleInvalidation(
            ReadOnlySpan<int> blockIndexes,
            CountdownEvent countdownEvent)
        {
            foreach (var blockIndex in blockIndexes)
            {
                // Several work items can decrement the same dependent at once, so the decrement is
                // atomic, and only the item that reaches zero queues the block.
                var updatedValue = Interlocked.Decrement(ref _pendingInvalidationCounts[blockIndex]);
                Guard.ThrowIf.Variable.Negative(updatedValue);
                if (updatedValue == 0)
                {
                    // AddCount comes before queuing, so the counter cannot reach zero while this
                    // block's item is pending.
                    countdownEvent.AddCount();
                    // The lambda captures nothing and uses only the state tuple; preferLocal false
                    // puts the item on the shared thread-pool queue.
                    ThreadPool.QueueUserWorkItem(
                        ctx =>
                        {
                            ctx.Pipeline._blocks[ctx.BlockIndex].OnDependenciesInputsInvalidated();
                            // The block is invalidated before its dependents are decremented,
                            // which is what makes dependents run after all their reached
                            // predecessors.
                            ctx.Pipeline.MarkAsReadyAndScheduleInvalidation(
                                ctx.Pipeline._dependentBlockIndexes[ctx.BlockIndex],
                                ctx.CountdownEvent);
                            ctx.CountdownEvent.Signal();
                        },
                        (BlockIndex: blockIndex, Pipeline: this, CountdownEvent: countdownEvent),
                        preferLocal: false);
                }
            }
        }

        private void ScheduleBuild()
        {
            AskForPrefetch();
            
            // Each block's build items are enqueued under its build-order position.
            foreach (var (item, index) in _buildOrder)
            {
                _scheduler.Enqueue(item.GetItemsForBuild(), index);
            }
        }

        public void WaitAllBlocksFinish()
        {
            _scheduler.WaitAllBlocksFinish();
        }

        public bool WaitIdle(TimeSpan timeout)
        {
            return _scheduler.WaitQueueDrained(timeout);
        }

        /// <summary>
        /// Calls to this check are dropped from builds without the DEBUG symbol; it throws for the
        /// first block whose pending count is not zero, naming the block and the count.
        /// </summary>
        [Conditional("DEBUG")]
        private void ValidateAllBlocksAreFullyInvalidated()
        {
            for (var index = 0; index < _pendingInvalidationCounts.Length; index++)
            {
                var pendingInvalidationCount = _pendingInvalidationCounts[index];

                if (pendingInvalidationCount != 0)
                {
                    throw new InvalidOperationException(
                        $"{_blocks[index]} pending changes count is {pendingInvalidationCount}");
                }
            }
        }
        #endregion

        /// <summary>
        /// The scheduler is stopped and running blocks are awaited before the scheduler and the
        /// event are disposed, so the blocks are disposed only after WaitAllBlocksFinish returns.
        /// </summary>
        protected override void FreeManagedResources()
        {
            _tactTracker?.OnPipelineDisposing(_scheduler.QueuedTaskCount);
            _scheduler.Stop();
            WaitAllBlocksFinish();
            _scheduler.Dispose();
            _pipelineInvalidationEvent.Dispose();
            
            foreach (var blockController in _blocks)
            {
                blockController.Dispose();
            }
        }

        /// <summary>
        /// Exports the dependency map through CsvForDrawIoPipelineGraphExporter and reports success
        /// or failure on Trace with the diagnostic prefix.
        /// </summary>
        private void TryExportPipelineGraph(FileInfo pathToFile)
        {
            var drawIoPipelineGraphExporter = new CsvForDrawIoPipelineGraphExporter();
            if (drawIoPipelineGraphExporter.TryExport(pathToFile, _dependentBlocksMap))
            {
                Trace.WriteLine(
                    $"{PipelineDiagnosticPrefix}Pipeline graph exported to {pathToFile.FullName}");

                return;
            }

            Trace.WriteLine($"{PipelineDiagnosticPrefix}Failed to export pipeline graph to {pathToFile.FullName}");
        }
    }
