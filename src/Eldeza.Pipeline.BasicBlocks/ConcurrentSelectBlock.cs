/*
 * Maps each input through a selector and reads no other block, so there is nothing to invalidate
 * or prefetch and the current result is not consulted.
 */
using Eldeza.Functional;
namespace Eldeza.Pipeline.BasicBlocks;

public sealed class ConcurrentSelectBlock<TInput, TOutput> : IConcurrentCalculationBlock<TInput, TOutput>
    where TInput : notnull
    where TOutput : notnull
{
    private readonly Func<TInput, TOutput> _selector;

    public ConcurrentSelectBlock(Func<TInput, TOutput> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector);
        _selector = selector;
    }

    /// <summary>
    /// Empty because the block reads no dependency whose changes could make an output stale.
    /// </summary>
    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<TInput> invalidator)
    { }

    public TOutput BuildData(TInput input, Optional<TOutput> currentResult, IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        return _selector(input);
    }

    public void AskForPrefetch(TInput input, IPrefetcher evaluator) { }
}
