/*
 * Filters an upstream Optional result by its value. The result is kept only when it holds a value
 * that the predicate accepts, and becomes None otherwise. Input keys are shared with the
 * dependency, so invalidation forwards its changed inputs unchanged. Rebuilding is driven only by
 * the dependency's updated flag.
 */
using Eldeza.Functional;
using Eldeza.Pipeline;
using Prisarix.Common.Guard;

namespace Eldeza.Pipeline.BasicBlocks;

public sealed class ConcurrentWhereByOutputBlock<TInput, TOutput> :
    IConcurrentWhereByOutputBlock<TInput, TOutput>
{
    private readonly IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, Optional<TOutput>>> _dependency;
    private readonly Func<TOutput, bool> _filter;

    public ConcurrentWhereByOutputBlock(IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, Optional<TOutput>>> dependency, Func<TOutput, bool> filter)
    {
        Argument.IsNull(filter);
        Argument.IsNull(dependency);

        _dependency = dependency;
        _filter = filter;
    }


    public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TInput> invalidator)
    {
        Argument.IsNull(invalidator);
        Argument.IsNull(changedInputsProvider);

        invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs<TInput, Optional<TOutput>>(_dependency));
    }

    public Optional<TOutput> BuildData(TInput input, Optional<Optional<TOutput>> currentResult, IDependenciesEvaluator evaluator)
    {
        Argument.IsNull(evaluator);
        Argument.IsNull(input);

        var (result, _) = evaluator.GetData(_dependency, input);
        // The filter is skipped when the result is empty. For example, with the filter v => v > 0,
        // Some(5) stays Some(5), Some(-1) becomes None, and None stays None without calling the
        // filter.
        if (result.HasValue && _filter(result.Value))
        {
            return result;
        }

        return Optional<TOutput>.None;
    }

    public void AskForPrefetch(TInput input, IPrefetcher evaluator)
    {
        Argument.IsNull(input);
        Argument.IsNull(evaluator);

        evaluator.AskForPrefetch(_dependency, input);
    }

    public bool NeedToBuild(TInput input, Optional<TOutput> currentResult, IDependenciesEvaluator evaluator)
    {
        Argument.IsNull(evaluator);
        Argument.IsNull(input);

        // Only the updated flag is used. The filter is not re-run here, so a cached result is
        // rebuilt only after the upstream output for this input changes.
        var (_, outputUpdated) = evaluator.GetData(_dependency, input);
        return outputUpdated;
    }
}
