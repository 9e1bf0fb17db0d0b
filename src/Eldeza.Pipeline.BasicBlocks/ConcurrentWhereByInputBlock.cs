/*
 * Passes an upstream Optional result through only for inputs that satisfy a predicate, and gives
 * None for the rest without touching the dependency. Prefetch requests are filtered the same way.
 * MarkInputInvalidated queues inputs under a lock. The next InvalidateInput flushes that queue to
 * the invalidator along with the dependency's changed inputs. This lets an input be rebuilt even
 * when its upstream result did not change.
 */
using Eldeza.Functional;
using Eldeza.Pipeline;
using Prisarix.Common.Guard;

namespace Eldeza.Pipeline.BasicBlocks;

public sealed class ConcurrentWhereByInputBlock<TInput, TOutput> :
    IConcurrentWhereByInputBlock<TInput, TOutput>
{
    private readonly IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput>>> _dependency;
    private readonly Func<TInput, bool> _filter;
    /// <summary>
    /// Holds the inputs queued by MarkInputInvalidated until the next InvalidateInput. Because it
    /// is a set, marking the same input twice invalidates it only once. It is guarded by _syncRoot.
    /// </summary>
    private readonly HashSet<TInput> _externallyInvalidatedInputs = new HashSet<TInput>();
    private readonly object _syncRoot = new object();

    public ConcurrentWhereByInputBlock(IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput>>> dependency, Func<TInput, bool> filter)
    {
        Argument.IsNull(filter);
        Argument.IsNull(dependency);

        _dependency = dependency;
        _filter = filter;
    }


    public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TInput> invalidator)
    {
        Argument.IsNull(changedInputsProvider);
        Argument.IsNull(invalidator);

        lock (_syncRoot)
        {
            // Flushing and clearing happen in one lock, so an input marked concurrently is either
            // invalidated now or kept for the next pass, never lost.
            invalidator.InvalidateOutputs(_externallyInvalidatedInputs);
            _externallyInvalidatedInputs.Clear();
        }

        // Upstream changes are forwarded by key, separately from the queued inputs. An input in
        // both groups is invalidated twice.
        invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs<TInput, Optional<TOutput>>(_dependency));
    }

    public void MarkInputInvalidated(TInput input)
    {
        Argument.IsNull(input);

        lock (_syncRoot)
        {
            _externallyInvalidatedInputs.Add(input);
        }
    }

    

    public Optional<TOutput> BuildData(TInput input, Optional<Optional<TOutput>> currentResult, IDependenciesEvaluator evaluator)
    {
        Argument.IsNull(input);
        Argument.IsNull(evaluator);

        // The filter runs on every build, so its answer for an input can change between builds.
        // Rejected inputs never evaluate the dependency.
        if (_filter(input))
        {
            return evaluator.GetData(_dependency, input);
        }

        return Optional<TOutput>.None;
    }

    public void AskForPrefetch(TInput input, IPrefetcher evaluator)
    {
        Argument.IsNull(input);
        Argument.IsNull(evaluator);

        if (_filter(input))
        {
            evaluator.AskForPrefetch(_dependency, input);
        }
    }
}
