/*
 * Works like the plain aggregator: each input's intermediates come from the first dependency, and
 * the second dependency is evaluated on each for its side effects, with per-item failures ignored.
 * It also records which input last listed each intermediate, so InvalidateInput can turn a change
 * in the second dependency back into an invalidation of that input. BuildData fills the mapping
 * and InvalidateInput reads it; entries are overwritten but not removed.
 */
using Eldeza.Functional;
using Prisarix.Collections;

namespace Eldeza.Pipeline.BasicBlocks;

public sealed class ConcurrentNonPureDataAggregatorWithInputsReevaluation<TInput, TIntermediate, TOutput>
    : IConcurrentCalculationBlock<TInput, None>, ISideEffectBlock
    where TInput : notnull
    where TIntermediate : notnull
{
    private readonly IDependency<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>> _firstDependency;
    private readonly IDependency<IConcurrentCalculationBlock<TIntermediate, TOutput>> _secondDependency;

    /// <summary>
    /// Maps an intermediate to the input of the most recent BuildData that listed it; when two
    /// inputs share an intermediate, only the later writer is kept, and only that input is
    /// invalidated.
    /// </summary>
    private readonly PrimitiveConcurrentDictionary<TIntermediate, TInput> _inputsMapping = new();

    public ConcurrentNonPureDataAggregatorWithInputsReevaluation(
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

        var changedDependencies = changedInputsProvider.GetChangedInputs(_secondDependency);

        // Changed intermediates that no build has recorded are skipped.
        foreach (var changedDependency in changedDependencies)
        {
            if (_inputsMapping.TryGetValue(changedDependency, out var input))
            {
                invalidator.InvalidateOutput(input);
            }
        }
    }

    public None BuildData(TInput input, Optional<None> currentResult, IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        Guard.ThrowIf.Argument.IsNull(evaluator);

        var dependencies = evaluator.GetData(_firstDependency, input);

        foreach (var dependency in dependencies)
        {
            try
            {
                // Recorded before evaluating, so a member whose evaluation fails still links back
                // to this input, and a later change to it re-runs the input.
                _inputsMapping[dependency] = input;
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
