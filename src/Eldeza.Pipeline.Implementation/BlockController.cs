/*
 * Drives one pipeline block: it owns a CalculationsController that caches the block's result for
 * each input, and it tracks which inputs an invalidation wave changed and which ones dependents
 * asked to prefetch. It hands itself to the block as dependency evaluator, changed-inputs
 * provider, output invalidator and prefetcher. Those callbacks either go to the dependency
 * controllers keyed by IDependency or come back into its own two index sets.
 * OnDependenciesInputsInvalidated refills the changed set. OnAskForPrefetch forwards inputs to the
 * block for prefetching. GetItemsForBuild turns the collected sets into build tasks, which run
 * through Build and GetOutput.
 */
using System.Collections.Immutable;
using System.Diagnostics;
using Eldeza.Pipeline.Implementation.Diagnostics;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Scaffolding;

namespace Eldeza.Pipeline.Implementation;

internal sealed class BlockController<TInput, TOutput> : Disposable
  , IBlockController<TInput, TOutput>
    , IBlockOrderNumberProvider
    , IDependenciesEvaluator
    , IChangedInputsProvider
    , IOutputInvalidator<TInput>
    , IPrefetcher
{
    private readonly CalculationsController<TInput, TOutput> _calculationsController;
    private readonly ConcurrentPipelineBlockWorkCounters _workCounters;
    private readonly IReadOnlyDictionary<IDependency, IDependencyController> _dependencies;
    /// <summary>
    /// Holds the inputs invalidated by the current wave. It is cleared at the start of
    /// OnDependenciesInputsInvalidated and filled only through InvalidateOutputOnce, so it never
    /// lists an input twice.
    /// </summary>
    private readonly InputIndexSet<TInput> _changedInputs;
    /// <summary>
    /// Collects inputs that dependents asked to prefetch through AskForPrefetch. GetItemsForBuild
    /// empties it once enumeration passes its first loop.
    /// </summary>
    private readonly InputIndexSet<TInput> _prefetchInputs;
    /// <summary>
    /// A pure block is computed only on demand: GetItemsForBuild schedules no builds of its own for
    /// it, and OnAskForPrefetch skips its changed and start inputs.
    /// </summary>
    private readonly bool _isPure;
    private BlockPriority _priority;
    /// <summary>
    /// Non-null until GetItemsForBuild has yielded it once, so these inputs are scheduled in a
    /// single enumeration only. OnAskForPrefetch keeps forwarding them while the field is non-null.
    /// </summary>
    private IReadOnlyCollection<TInput>? _inputsToBuildAtStart;
    public BlockController(
        IConcurrentCalculationBlock<TInput, TOutput> block,
        IReadOnlyDictionary<IDependency, IDependencyController> dependencies,
        ConcurrentPipelineBlockWorkCounters? workCounters,
        bool isLightWeight = false,
        bool isPure = true,
        BlockPriority blockPriority = BlockPriority.Normal,
        IReadOnlyCollection<TInput>? inputsToBuildAtStart = null,
        InputIndexRegistry<TInput>? inputIndexRegistry = null
    )
    {
        _ = Guard.ThrowIf.Argument.IsNull(block);
        _ = Guard.ThrowIf.Argument.IsNull(dependencies);

        _priority = blockPriority;
        _isPure = isPure;
        // One registry is shared by the calculations controller and both index sets, so an input
        // gets the same index in the calculation store and in the changed and prefetch sets.
        InputIndexRegistry<TInput> registry = inputIndexRegistry ?? new InputIndexRegistry<TInput>();
        _calculationsController = new CalculationsController<TInput, TOutput>(
            block,
            workCounters,
            isLightWeight,
            registry);
        _workCounters = workCounters;
        _changedInputs = new InputIndexSet<TInput>(registry);
        _prefetchInputs = new InputIndexSet<TInput>(registry);
        _dependencies = dependencies;
        _inputsToBuildAtStart = inputsToBuildAtStart;
    }

    public void Build(TInput input, CancellationToken cancellationToken)
    {
        ThrowIfDisposed();
        _ = Guard.ThrowIf.Argument.IsNull(input);
        // Cancellation is checked only before the build starts. Once GetOutput runs, a
        // cancellation surfaces as an exception that the catch below discards.
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        try
        {
            // The output itself is dropped; the call is made to fill or refresh the cached
            // calculation for this input.
            _ = GetOutput(input);
        }
        catch
        {
            // De queue item build exception is handled by the de queue.
        }
    }

    public void MarkTaggable()
    {
        ThrowIfDisposed();
        _calculationsController.MarkTaggable();
    }

    public BlockPriority Priority
    {
        get
        {
            ThrowIfDisposed();
            return _priority;
        }
        set
        {
            ThrowIfDisposed();
            _priority = value;
        }
    }

    public ICalculationBlock GetBlock()
    {
        ThrowIfDisposed();
        return _calculationsController.GetBlock();
    }

    public TResult GetOutput<TCalculation, TResult>(TInput input, Func<TCalculation, TOutput, TResult> transformResult)
        where TCalculation : ICalculation<TInput, TOutput>
    {
        ThrowIfDisposed();
        _ = Guard.ThrowIf.Argument.IsNull(input);
        _ = Guard.ThrowIf.Argument.IsNull(transformResult);
        // Passing this controller as the evaluator routes every dependency read made during the
        // build through its IDependenciesEvaluator methods.
        return _calculationsController.GetOutput(input, this, transformResult);
    }

    public TOutput GetOutput(TInput input)
    {
        ThrowIfDisposed();
        _ = Guard.ThrowIf.Argument.IsNull(input);
        return _calculationsController
            .GetOutput<ICalculation<TInput, TOutput>, TOutput>(input, this, (_, result) => result);
    }

    public IReadOnlyCollection<TInput> GetChangedInputs()
    {
        ThrowIfDisposed();
        // The live set is returned, not a snapshot, so its contents change when the next wave
        // clears and refills it.
        return _changedInputs;
    }

    public int DependenciesCount
    {
        get
        {
            ThrowIfDisposed();
            return _dependencies.Count;
        }
    }

    public IEnumerable<IPipelineBuildTask> GetItemsForBuild()
    {
        // Because this is an iterator, nothing in the body, including this disposed check, runs
        // until the caller starts enumerating.
        ThrowIfDisposed();
        if (!_calculationsController.IsFastCalculation && !_calculationsController.IsBlockWithSideEffects)
        {
            // To calculate fast calculation and pure side effect block,
            // we do not need prefetch
            foreach (TInput input in _prefetchInputs)
            {
                yield return PipelineBuildTask<TInput>.Create(input, this);
            }
        }

        // This clear runs only when enumeration reaches it, so a caller that stops early keeps the
        // prefetch set. For a fast or side-effect block the set is cleared without any tasks being
        // created.
        _prefetchInputs.Clear();

        if (_isPure)
        {
            // To calculate pure calculation there is no reason for own build
            yield break;
        }

        if (_inputsToBuildAtStart != null)
        {
            foreach (TInput input in _inputsToBuildAtStart)
            {
                yield return PipelineBuildTask<TInput>.Create(input, this);
            }

            _inputsToBuildAtStart = null;
        }

        // Changed inputs come last. An input that is also in the prefetch set or among the start
        // inputs yields a second task for the same input.
        foreach (TInput input in _changedInputs)
        {
            yield return PipelineBuildTask<TInput>.Create(input, this);
        }
    }

    public void OnDependenciesInputsInvalidated()
    {
        ThrowIfDisposed();
        // The set is cleared before the block runs, so afterwards it holds only what this wave's
        // InvalidateOutput callbacks added. That is also why the count given to CountWave is read
        // after the call.
        _changedInputs.Clear();

        if (_workCounters == null)
        {
            // The block gets this controller in all three roles. It reads changed inputs and data
            // of dependencies through it and reports its own invalidated inputs back through
            // IOutputInvalidator.
            _calculationsController.InvalidateInput(this, this, this);
            return;
        }

        long start = Stopwatch.GetTimestamp();
        _calculationsController.InvalidateInput(this, this, this);
        // The elapsed value is in Stopwatch timestamp ticks, not milliseconds.
        _workCounters.CountWave(Stopwatch.GetTimestamp() - start, _changedInputs.Count);
    }

    public void OnAskForPrefetch()
    {
        ThrowIfDisposed();
        if (!_isPure)
        {
            if (_inputsToBuildAtStart != null)
            {
                foreach (TInput input in _inputsToBuildAtStart)
                {
                    _calculationsController.AskForPrefetch(input, this);
                }
            }

            foreach (TInput input in _changedInputs)
            {
                _calculationsController.AskForPrefetch(input, this);
            }
        }

        foreach (TInput input in _prefetchInputs)
        {
            // A non-pure block has already forwarded its changed inputs above, so those inputs are
            // skipped here to avoid asking twice. A pure block forwarded nothing above, so every
            // prefetch input goes through.
            if (_isPure || !_changedInputs.Contains(input))
            {
                _calculationsController.AskForPrefetch(input, this);
            }
        }
    }

    TDependentOutput IDependenciesEvaluator.GetData<TDependentInput, TDependentOutput>(IDependency<IConcurrentCalculationBlock<TDependentInput, TDependentOutput>> dependency, TDependentInput input)
    {
        _ = Guard.ThrowIf.Argument.IsNull(input);
        _ = Guard.ThrowIf.Argument.IsNull(dependency);
        // An unregistered dependency raises InvalidOperationException inside
        // GetDependencyController, and a registered controller of another type fails its cast
        // there.
        return GetDependencyController<TDependentInput, TDependentOutput>(dependency).GetData(input);
    }

    (TDependentOutput result, bool outputUpdated) IDependenciesEvaluator.GetData<TDependentInput, TDependentOutput>(IDependencyWithUpdatedState<IConcurrentCalculationBlock<TDependentInput, TDependentOutput>> dependency, TDependentInput input)
    {
        _ = Guard.ThrowIf.Argument.IsNull(dependency);
        _ = Guard.ThrowIf.Argument.IsNull(input);
        return GetDependencyController<TDependentInput, TDependentOutput>(dependency).GetData(input);
    }

    IReadOnlyCollection<TDependentInput> IChangedInputsProvider.GetChangedInputs<TDependentInput, TDependentOutput>(IDependency<IConcurrentCalculationBlock<TDependentInput, TDependentOutput>> dependency)
    {
        _ = Guard.ThrowIf.Argument.IsNull(dependency);
        return GetDependencyController<TDependentInput, TDependentOutput>(dependency).GetChangedInputs();
    }

    IReadOnlyCollection<TDependentInput> IChangedInputsProvider.GetChangedInputs<TDependentInput, TDependentOutput>(IDependencyWithUpdatedState<IConcurrentCalculationBlock<TDependentInput, TDependentOutput>> dependency)
    {
        _ = Guard.ThrowIf.Argument.IsNull(dependency);
        return GetDependencyController<TDependentInput, TDependentOutput>(dependency).GetChangedInputs();
    }

    public void AskForPrefetch(TInput input)
    {
        _ = Guard.ThrowIf.Argument.IsNull(input);
        // The input is only recorded here. The request reaches the block on the next
        // OnAskForPrefetch, and the input becomes a build task in GetItemsForBuild.
        _prefetchInputs.Add(input);
    }

    void IPrefetcher.AskForPrefetch<TDependentInput, TDependentOutput>(IDependencyWithUpdatedState<IConcurrentCalculationBlock<TDependentInput, TDependentOutput>> dependency, TDependentInput input)
    {
        _ = Guard.ThrowIf.Argument.IsNull(dependency);
        _ = Guard.ThrowIf.Argument.IsNull(input);
        GetDependencyController<TDependentInput, TDependentOutput>(dependency).AskForPrefetch(input);
    }

    void IPrefetcher.AskForPrefetch<TDependentInput, TDependentOutput>(IDependency<IConcurrentCalculationBlock<TDependentInput, TDependentOutput>> dependency, TDependentInput input)
    {
        _ = Guard.ThrowIf.Argument.IsNull(dependency);
        _ = Guard.ThrowIf.Argument.IsNull(input);
        GetDependencyController<TDependentInput, TDependentOutput>(dependency).AskForPrefetch(input);
    }

    void IOutputInvalidator<TInput>.InvalidateOutput(TInput input)
    {
        _ = Guard.ThrowIf.Argument.IsNull(input);
        InvalidateOutputOnce(input);
    }

    private void InvalidateOutputOnce(TInput input)
    {
        // Add reports whether the input is new, so each input's calculation is flagged once per
        // wave. For example, invalidating [a, a, b] calls ShouldInvalidate for a and for b once
        // each.
        if (_changedInputs.Add(input))
        {
            _calculationsController.ShouldInvalidate(input);
        }
    }

    private void InvalidateOutputs(ReadOnlyList<TInput> input)
    {
        // Capacity is reserved from the incoming count up front. Duplicates or inputs already in
        // the set just leave part of the reserve unused.
        _changedInputs.EnsureCapacity(input.Count);
        foreach (TInput i in input)
        {
            InvalidateOutputOnce(i);
        }
    }

    private void InvalidateOutputs(ReadOnlySet<TInput> input)
    {
        _changedInputs.EnsureCapacity(input.Count);
        foreach (TInput i in input)
        {
            InvalidateOutputOnce(i);
        }
    }

    private void InvalidateOutputs(InputIndexSet<TInput> input)
    {
        _changedInputs.EnsureCapacity(input.Count);
        foreach (TInput i in input)
        {
            InvalidateOutputOnce(i);
        }
    }

    void IOutputInvalidator<TInput>.InvalidateOutputs(IEnumerable<TInput> input)
    {
        _ = Guard.ThrowIf.Argument.IsNull(input);
        // Cases are tested in order and the first match wins. An InputIndexSet is enumerated
        // directly, hash sets and read-only lists are wrapped by ToReadOnly first, and any other
        // sequence takes the slow path.
        switch (input)
        {
            case InputIndexSet<TInput> set:
                InvalidateOutputs(set);
                break;

            case HashSet<TInput> set:
                InvalidateOutputs(set.ToReadOnly());
                break;

            case ImmutableHashSet<TInput> set:
                InvalidateOutputs(set.ToReadOnly());
                break;

            case IReadOnlyList<TInput> list:
                InvalidateOutputs(list.ToReadOnly());
                break;

            default:
                InvalidateEnumerableInputsSlow(input);
                break;
        }
    }

    private void InvalidateEnumerableInputsSlow(IEnumerable<TInput> input)
    {
        // A capacity hint is possible only when the sequence exposes a count. A lazy sequence is
        // added without any reserve.
        switch (input)
        {
            case IReadOnlyCollection<TInput> collection:
                _changedInputs.EnsureCapacity(collection.Count);
                break;

            case ICollection<TInput> collection:
                _changedInputs.EnsureCapacity(collection.Count);
                break;

            case System.Collections.ICollection collection:
                _changedInputs.EnsureCapacity(collection.Count);
                break;
        }

        foreach (TInput i in input)
        {
            InvalidateOutputOnce(i);
        }
    }

    /// <summary>
    /// Serves the overloads that take a plain IDependency. The registered controller must be a
    /// DependencyController with exactly these type arguments, or the cast throws
    /// InvalidCastException.
    /// </summary>
    private DependencyController<TDependentInput, TDependentOutput> GetDependencyController<TDependentInput, TDependentOutput>(IDependency dependency)
    {
        if (!_dependencies.TryGetValue(
                dependency,
                out IDependencyController? controller))
        {
            throw new InvalidOperationException($"Unknown dependency {typeof(TDependentInput)} -> {typeof(TDependentOutput)}");
        }

        return (DependencyController<TDependentInput, TDependentOutput>)controller;
    }

    /// <summary>
    /// Serves dependencies with updated state, whose registered controllers must be
    /// TaggableDependencyController instances with these type arguments.
    /// </summary>
    private TaggableDependencyController<TDependentInput, TDependentOutput> GetDependencyController<TDependentInput, TDependentOutput>(IDependencyWithUpdatedState<IConcurrentCalculationBlock<TDependentInput, TDependentOutput>> dependency)
    {
        if (!_dependencies.TryGetValue(
                dependency,
                out IDependencyController? controller))
        {
            throw new InvalidOperationException($"Unknown dependency {typeof(TDependentInput)} -> {typeof(TDependentOutput)}");
        }

        return (TaggableDependencyController<TDependentInput, TDependentOutput>)controller;
    }

    protected override void FreeManagedResources()
        => _calculationsController.Dispose();

    /// <summary>
    /// Assigned from outside through the interface. Within this class it is only read, as the id
    /// shown by ToString.
    /// </summary>
    int IBlockOrderNumberProvider.OrderNumber { get; set; }

    public override string ToString()
        => FormatName();

    private string FormatName()
    {
        // GetBlock performs the disposed check, so ToString on a disposed controller fails as
        // well.
        string blockName = GetBlock().GetFormattedName();
        return $"{blockName}(Pure: {_isPure}, {_calculationsController})(id #{((IBlockOrderNumberProvider)this).OrderNumber})";
    }
}
