/*
 * Keeps one cached calculation per block input, builds it on demand under a per-input lock, and
 * decides when a cached result can be reused. The shared InputIndexRegistry turns inputs into
 * dense indices, and calculations are stored at those indices in a ChunkedArray, created lazily
 * and published without locking. GetOutput returns a cached result, or asks the block's
 * NeedToBuild when ShouldInvalidate has flagged that result, or rebuilds. Unexpected failures
 * become DependencyEvaluationFailedException, so dependents keep their own results flagged instead
 * of discarding them. Lightweight or constant-output blocks that are not taggable skip caching and
 * all share one FastCalculation.
 */
using Eldeza.Functional;
using Eldeza.Pipeline.Implementation.Diagnostics;
using Prisarix.Scaffolding;

namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// Scoped lock over one calculation: the constructor enters the lock and Dispose exits it, so a
/// using declaration releases it on every exit path. As a ref struct it lives only on the stack and
/// cannot be boxed or captured.
/// </summary>
internal readonly ref struct CalculationLock<T1, T2>
{
    private readonly ICalculation<T1, T2> _calculation;

    public CalculationLock(ICalculation<T1, T2> calculation)
    {
        _ = Guard.ThrowIf.Argument.IsNull(calculation);
        _calculation = calculation;
        calculation.EnterLock();
    }

    public void Dispose()
        => _calculation.ExitLock();
}

internal static class CalculationExtensions
{
    public static CalculationLock<TInput, TOutput> Lock<TInput, TOutput>(this ICalculation<TInput, TOutput> calculation)
    {
        _ = Guard.ThrowIf.Argument.IsNull(calculation);
        return new CalculationLock<TInput, TOutput>(calculation);
    }
}

internal sealed class CalculationsController<TInput, TOutput>
    : Disposable
{
    private readonly IConcurrentCalculationBlock<TInput, TOutput> _block;
    /// <summary>
    /// The block, wrapped for work counting when counters are given. BuildData and NeedToBuild go
    /// through this field, while GetBlock, InvalidateInput, AskForPrefetch and disposal use the
    /// unwrapped _block.
    /// </summary>
    private readonly IConcurrentCalculationBlock<TInput, TOutput> _buildingBlock;
    private readonly ConcurrentPipelineBlockWorkCounters? _workCounters;
    private readonly InputIndexRegistry<TInput> _inputIndexRegistry;
    /// <summary>
    /// Slot i holds the calculation for the input the registry numbered i. A slot stays null until
    /// that input is first requested.
    /// </summary>
    private readonly ChunkedArray<ICalculation<TInput, TOutput>> _calculations = new ChunkedArray<ICalculation<TInput, TOutput>>();

    public CalculationsController(
        IConcurrentCalculationBlock<TInput, TOutput> block,
        ConcurrentPipelineBlockWorkCounters? workCounters,
        bool isLightweight = false,
        InputIndexRegistry<TInput>? inputIndexRegistry = null)
    {
        _ = Guard.ThrowIf.Argument.IsNull(block);
        _block = block;
        _buildingBlock = workCounters is null ? block : new ConcurrentWorkCountingCalculationBlock<TInput, TOutput>(block, workCounters);
        _workCounters = workCounters;
        IsLightweight = isLightweight;
        _inputIndexRegistry = inputIndexRegistry ?? new InputIndexRegistry<TInput>();
    }

    public ICalculationBlock GetBlock()
        => _block;

    private bool IsBlockProvidesConstantOutput
        => _block is IConcurrentConstantDataCalculationBlock<TInput, TOutput>;

    public void MarkTaggable()
    {
        ThrowIfDisposed();
        IsTaggable = true;
    }

    private bool IsTaggable { get; set; }

    private bool IsLightweight { get; }

    internal bool IsFastCalculation
        => (IsLightweight || IsBlockProvidesConstantOutput) && !IsTaggable;

    internal bool IsBlockWithSideEffects
        => _block is ISideEffectBlock;

    private TCalculation GetCalculation<TCalculation>(TInput input)
        where TCalculation : ICalculation<TInput, TOutput>
    {
        ICalculation<TInput, TOutput> calculation;
        if (IsFastCalculation)
        {
            ICalculation<TInput, TOutput> nonCachedCalculation = FastCalculation.Instance;
            calculation = nonCachedCalculation;
        }
        else
        {
            calculation = GetOrdinalCalculation(input);
        }

        return (TCalculation)calculation;
    }

    private ICalculation<TInput, TOutput> GetOrdinalCalculation(TInput input)
    {
        int index = _inputIndexRegistry.GetOrAdd(input);
        // For example, registry index 2050 maps to chunk 2050 >> 10 = 2 and element 2050 & 1023 =
        // 2.
        int elementIndex = index & ChunkedArray<ICalculation<TInput, TOutput>>.ChunkMask;

        var chunk = _calculations.GetOrCreateChunk(index >> ChunkedArray<ICalculation<TInput, TOutput>>.ChunkSizeShift);

        ICalculation<TInput, TOutput>? current = Volatile.Read(in chunk[elementIndex]);
        if (current is not null)
        {
            return current;
        }

        ICalculation<TInput, TOutput> created = CreateCalculation(this);
        // Racing threads may each create a calculation, but only the first CompareExchange stores
        // one. The others get that stored instance back as witness and drop their own, so every
        // caller for an input shares one instance and therefore one lock.
        ICalculation<TInput, TOutput>? witness = Interlocked.CompareExchange(ref chunk[elementIndex], created, null);
        return witness ?? created;
    }

    private static ICalculation<TInput, TOutput> CreateCalculation(CalculationsController<TInput, TOutput> ctx)
    {
        if (ctx is null)
        {
            throw new NotSupportedException($"Unsupported configuration: IsTaggable={ctx!.IsTaggable}, IsLightweight={ctx.IsLightweight}");
        }

        // The flags are checked in order: constant output plus taggable, then taggable, then not
        // lightweight. Through GetCalculation this method runs only when IsFastCalculation is
        // false.
        Calculation calculation;
        if (ctx.IsBlockProvidesConstantOutput && ctx.IsTaggable)
        {
            calculation = new WithTagsConstantCalculation();
        }
        else if (ctx.IsTaggable)
        {
            calculation = new WithTagsCalculation();
        }
        else if (!ctx.IsLightweight)
        {
            calculation = new Calculation();
        }
        else
        {
            throw new NotSupportedException($"Unsupported configuration: IsTaggable={ctx.IsTaggable}, IsLightweight={ctx.IsLightweight}");
        }

        return calculation;
    }

    public TResult
        GetOutput<TCalculation, TResult>(
            TInput input,
            IDependenciesEvaluator evaluator,
            Func<TCalculation, TOutput, TResult> transformResult)
        where TCalculation : ICalculation<TInput, TOutput>
    {
        ThrowIfDisposed();
        _ = Guard.ThrowIf.Argument.IsNull(input);
        _ = Guard.ThrowIf.Argument.IsNull(evaluator);
        _ = Guard.ThrowIf.Argument.IsNull(transformResult);

        TCalculation calculation = GetCalculation<TCalculation>(input);
        // Null when no counters are configured. Otherwise it records lock acquisition, build start
        // and exit for this input.
        PipelineBuildFrame? observer = _workCounters?.EnterOutput();
        try
        {
            using CalculationLock<TInput, TOutput> _ = calculation.Lock();

            observer?.OnLocked();

            try
            {
                // Under the lock there are three outcomes. An unflagged result is returned as is,
                // a flagged result is returned if NeedToBuild says no rebuild is needed, and
                // anything else is rebuilt.
                if (calculation.HasResult)
                {
                    if (calculation.ShouldCallNeedToRebuild)
                    {
                        // The flag is cleared before the check, so later callers do not repeat it.
                        // The catches below set it again if the rebuild is cancelled or a
                        // dependency fails.
                        calculation.ShouldCallNeedToRebuild = false;

                        if (!NeedToBuild(input, calculation.Result, evaluator))
                        {
                            return transformResult(calculation, calculation.Result);
                        }
                    }
                    else
                    {
                        return transformResult(calculation, calculation.Result);
                    }
                }

                observer?.OnBuildStarted();

                // BuildResult may return the previous result instance when the block judges the
                // new data equal to it.
                TOutput newResult = calculation.BuildResult(_buildingBlock, input, evaluator);

                return transformResult(calculation, newResult);
            }
            catch (OperationCanceledException)
            {
                if (calculation.HasResult)
                {
                    // A cancelled build keeps the previous result but flags it, so the next
                    // GetOutput reruns the NeedToBuild check instead of trusting that result.
                    calculation.ShouldCallNeedToRebuild = true;
                }

                throw;
            }
            catch (DependencyEvaluationFailedException)
            {
                if (calculation.HasResult)
                {
                    // A dependency failure keeps the result for the same reason. Only failures
                    // raised by this block itself discard the result in the branch below.
                    calculation.ShouldCallNeedToRebuild = true;
                }

                throw;
            }
            catch (Exception exception)
            {
                // The result is dropped and the exception reported, then rethrown wrapped, so
                // dependents catch it in the branch above and keep their own results. For
                // FastCalculation, Reset does nothing.
                calculation.Reset();
                PipelineExceptionHandler.OnPipelineUnhandledExceptionThrown(exception);
                throw new DependencyEvaluationFailedException("Evaluation of dependency failed", exception);
            }
        }
        finally
        {
            // This runs after the using declaration has already released the lock.
            observer?.Exit(input);
        }
    }

    private bool NeedToBuild(
        TInput input,
        TOutput currentResult,
        IDependenciesEvaluator evaluator)
    {
        try
        {
            // Only cancellation escapes from this method. Any other failure answers true, so the
            // caller rebuilds instead of serving a result it could not check.
            return _buildingBlock.NeedToBuild(input, currentResult, evaluator);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (DependencyEvaluationFailedException)
        {
            return true;

            // In case if the error is the cause of our dependencies
            // we assume that we still need to build
        }
        catch (Exception exception)
        {
            PipelineExceptionHandler.OnPipelineUnhandledExceptionThrown(exception);
            return true;
        }
    }

    public void InvalidateInput(IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<TInput> invalidator)
    {
        ThrowIfDisposed();
        _ = Guard.ThrowIf.Argument.IsNull(invalidator);
        _ = Guard.ThrowIf.Argument.IsNull(evaluator);
        _ = Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
        _block.InvalidateInput(changedInputsProvider, evaluator, invalidator);
    }

    public void AskForPrefetch(TInput input, IPrefetcher prefetcher)
    {
        ThrowIfDisposed();
        _ = Guard.ThrowIf.Argument.IsNull(input);
        _ = Guard.ThrowIf.Argument.IsNull(prefetcher);
        _block.AskForPrefetch(input, prefetcher);
    }

    protected override void FreeManagedResources()
    {
        if (_block is IDisposable disposable)
        {
            disposable.Dispose();
        }
    }

    public void ShouldInvalidate(TInput input)
    {
        ThrowIfDisposed();
        _ = Guard.ThrowIf.Argument.IsNull(input);
        if (IsFastCalculation)
        {
            // nothing cached to invalidate
            return;
        }

        if (!_inputIndexRegistry.TryGet(input, out int index))
        {
            // input was never interned here, so no calculation exists for it
            return;
        }

        // Unlike GetOrCreateChunk, TryGetChunk never allocates, so invalidating an input whose
        // chunk was never created does no work.
        var chunk = _calculations.TryGetChunk(index >> ChunkedArray<ICalculation<TInput, TOutput>>.ChunkSizeShift);
        if (chunk is null)
        {
            return;
        }

        ICalculation<TInput, TOutput>? calculation = Volatile.Read(in chunk[index & ChunkedArray<ICalculation<TInput, TOutput>>.ChunkMask]);
        // Only existing results need the flag. A calculation without a result builds on its next
        // GetOutput anyway.
        if (calculation is not null && calculation.HasResult)
        {
            calculation.ShouldCallNeedToRebuild = true;
        }
    }

    public override string ToString() => $"LW: {IsLightweight}, Tag: {IsTaggable}";

    /// <summary>
    /// Default cached calculation. It keeps the last result in an Optional and locks with Monitor
    /// on itself, so the thread that holds the lock can enter it again.
    /// </summary>
    internal class Calculation : ICalculation<TInput, TOutput>
    {
        private Optional<TOutput> _result;

        public TOutput Result
        {
            get
            {
                Guard.ThrowIf.Precondition.Failed(_result.HasValue, "LastResult is not set");
                return _result.Value;
            }
        }

        public bool ShouldCallNeedToRebuild { get; set; }

        public bool HasResult { get => _result.HasValue; }

        protected virtual void SetNewResult(TOutput result)
        {
            _result = result;
        }

        public void EnterLock()
            => Monitor.Enter(this);

        public void ExitLock()
            => Monitor.Exit(this);

        public TOutput BuildResult(
            IConcurrentCalculationBlock<TInput, TOutput> block,
            TInput input,
            IDependenciesEvaluator evaluator)
        {
            _ = Guard.ThrowIf.Argument.IsNull(block);
            _ = Guard.ThrowIf.Argument.IsNull(input);
            _ = Guard.ThrowIf.Argument.IsNull(evaluator);
            // The previous result is passed to BuildData so the block can work from it. It is None
            // on the first build or after Reset.
            TOutput newResult = block.BuildData(input!, _result, evaluator);
            // When the block reports equal data, the old instance is kept and SetNewResult is
            // skipped, so WithTagsCalculation keeps its tags in that case.
            if (HasResult && block.IsDataEqual(Result, newResult))
            {
                return Result;
            }

            SetNewResult(newResult);
            return newResult;
        }

        public virtual void Reset()
        {
            _result = Optional<TOutput>.None;
        }
    }

    // Immutable, stateless marker; shared across all inputs. Never returns a cached result,
    // forcing the block to rebuild on every query.
    internal sealed class FastCalculation : ICalculation<TInput, TOutput>
    {
        public static readonly FastCalculation Instance = new FastCalculation();

        private FastCalculation()
        {
        }

        public void Reset()
        {
        }

        public bool ShouldCallNeedToRebuild
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Always false, so GetOutput never reaches ShouldCallNeedToRebuild, whose accessors throw.
        /// </summary>
        public bool HasResult => false;

        public TOutput Result => throw new NotSupportedException();

        /// <summary>
        /// Locking is a no-op, so concurrent queries for the same input build in parallel without
        /// waiting for each other.
        /// </summary>
        public void EnterLock()
        {
        }

        public void ExitLock()
        {
        }

        public TOutput BuildResult(
            IConcurrentCalculationBlock<TInput, TOutput> block,
            TInput input,
            IDependenciesEvaluator evaluator)
        {
            _ = Guard.ThrowIf.Argument.IsNull(block);
            _ = Guard.ThrowIf.Argument.IsNull(input);
            _ = Guard.ThrowIf.Argument.IsNull(evaluator);
            return block.BuildData(input!, Optional<TOutput>.None, evaluator);
        }
    }

    /// <summary>
    /// Adds a record of DependencyTag values, which is emptied whenever a new result is stored or
    /// the calculation is reset.
    /// </summary>
    internal class WithTagsCalculation : Calculation, ICalculationWithTags<TInput, TOutput>
    {
        private List<DependencyTag>? _otherTags;
        private DependencyTag? _firstTag;

        protected override void SetNewResult(TOutput result)
        {
            base.SetNewResult(result);
            ClearTags();
        }

        public override void Reset()
        {
            base.Reset();
            ClearTags();
        }

        /// <summary>
        /// Returns true only for a tag not yet recorded: Mark(a) gives true, Mark(a) false, Mark(b)
        /// true, Mark(b) false. The first tag is held in a field, so a single tag needs no list.
        /// </summary>
        public bool Mark(DependencyTag tag)
        {
            if (_firstTag is null)
            {
                _firstTag = tag;
                return true;
            }

            if (_firstTag == tag)
            {
                return false;
            }

            _otherTags ??= new List<DependencyTag>();
            if (_otherTags.Contains(tag))
            {
                return false;
            }

            _otherTags.Add(tag);
            return true;
        }

        private void ClearTags()
        {
            _firstTag = null;
            // The list is emptied but kept for reuse.
            _otherTags?.Clear();
        }
    }

    /// <summary>
    /// Behaves exactly like WithTagsCalculation; only the type differs.
    /// </summary>
    internal sealed class WithTagsConstantCalculation : WithTagsCalculation
    {
    }
}

// Copy-on-write, grow-only indexed container for calculations.
internal sealed class ChunkedArray<T>
{
    // Chunk size is a power of two so the container maps an index with a shift and mask.
    public const int ChunkSizeShift = 10;
    /// <summary>
    /// 1 &lt;&lt; 10 gives 1024 slots per chunk, and ChunkMask (1023) keeps the low ten bits of an
    /// index.
    /// </summary>
    private const int ChunkSize = 1 << ChunkSizeShift;
    public const int ChunkMask = ChunkSize - 1;

    private readonly object _writeLock = new object();
    /// <summary>
    /// When growing, the outer array is replaced rather than changed in place, so readers holding
    /// an old snapshot still see valid chunks.
    /// </summary>
    private T[][] _chunks = Array.Empty<T[]>();

    public T[]? TryGetChunk(int chunkIndex)
    {
        T[][] chunks = Volatile.Read(ref _chunks);
        // The uint cast rejects negative indices and indices past the end with one comparison.
        if ((uint)chunkIndex >= (uint)chunks.Length)
        {
            return null;
        }

        // These volatile reads pair with the volatile writes in GetOrCreateChunk, so a reader sees
        // either null or a fully allocated chunk.
        return Volatile.Read(ref chunks[chunkIndex]);
    }

    public T[] GetOrCreateChunk(int chunkIndex)
    {
        if (TryGetChunk(chunkIndex) is { } existing)
        {
            return existing;
        }

        // Creation is serialized by this lock. State is read again inside because another thread
        // may have grown the array or created the chunk since the check above.
        lock (_writeLock)
        {
            T[][] snapshot = _chunks;
            if (chunkIndex >= snapshot.Length)
            {
                // Growth at least doubles the length. From length 3, chunk index 3 gives max(4, 6)
                // = 6; from empty, chunk index 2 gives max(3, 0) = 3.
                var grown = new T[Math.Max(chunkIndex + 1, snapshot.Length * 2)][];
                Array.Copy(snapshot, grown, snapshot.Length);
                // The copy finishes before the new array is published. Existing chunks are shared
                // by reference, so slots written through an old snapshot stay visible.
                Volatile.Write(ref _chunks, grown);
                snapshot = grown;
            }

            T[]? chunk = snapshot[chunkIndex];
            if (chunk is null)
            {
                chunk = new T[ChunkSize];
                // Published with a volatile write so lock-free readers never see a chunk before it
                // is allocated.
                Volatile.Write(ref snapshot[chunkIndex], chunk);
            }

            return chunk;
        }
    }
}
