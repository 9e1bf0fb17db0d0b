/*
 * For each input, fetches a collection of intermediate values from the first dependency and
 * evaluates the second dependency on each of them for its side effects, returning None. A failed
 * evaluation of one intermediate is swallowed so the rest still run. Invalidation and prefetch
 * look only at the first dependency, so a change reported for the second dependency alone does not
 * re-run an input here.
 */
using Eldeza.Functional;
using Prisarix.Collections;

namespace Eldeza.Pipeline.BasicBlocks;

public sealed class ConcurrentNonPureDataAggregator<TInput, TIntermediate, TOutput> : IConcurrentCalculationBlock<TInput, None>, ISideEffectBlock
    where TInput : notnull
    where TIntermediate : notnull
{
    private readonly IDependency<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>> _firstDependency;
    private readonly IDependency<IConcurrentCalculationBlock<TIntermediate, TOutput>> _secondDependency;

    public ConcurrentNonPureDataAggregator(
        IDependency<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>> firstDependency,
        IDependency<IConcurrentCalculationBlock<TIntermediate, TOutput>> secondDependency)
    {
        Guard.ThrowIf.Argument.IsNull(secondDependency);
        Guard.ThrowIf.Argument.IsNull(firstDependency);
        _firstDependency = firstDependency;
        _secondDependency = secondDependency;
    }

    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<TInput> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator);
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
        invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs(_firstDependency));
    }

    public None BuildData(TInput input, Optional<None> currentResult, IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        Guard.ThrowIf.Argument.IsNull(evaluator);

        var dependencies = evaluator.GetData(_firstDependency, input);

        foreach (var dependency in dependencies)
        {
            // A DependencyEvaluationFailedException from one intermediate is dropped and the loop
            // moves on; other exception types still propagate out of BuildData.
            try
            {
                // The result is discarded; the call is made so the second block builds its data.
                evaluator.GetData(_secondDependency, dependency);
            }
            catch (DependencyEvaluationFailedException)
            {
            }
        }

        return None.Value;
    }

    public void AskForPrefetch(TInput input, IPrefetcher evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        Guard.ThrowIf.Argument.IsNull(evaluator);
        evaluator.AskForPrefetch(_firstDependency, input);
    }
}
