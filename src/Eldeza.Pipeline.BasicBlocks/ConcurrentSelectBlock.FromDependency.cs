/*
 * Projects each output of an upstream concurrent calculation block through a selector function,
 * one input key at a time. The block uses the same input keys as its dependency. InvalidateInput
 * therefore passes the dependency's changed inputs straight to the invalidator. BuildData reads
 * the dependency's result and applies the selector. NeedToBuild reads only the dependency's
 * updated flag for the same input.
 */
using Eldeza.Functional;
using Eldeza.Pipeline;
using Prisarix.Common.Guard;

namespace Eldeza.Pipeline.BasicBlocks;

public sealed class ConcurrentSelectBlock<TInput, TSourceOutput, TSelectedOutput> :
    IConcurrentSelectBlock<TInput, TSourceOutput, TSelectedOutput>
{
    /// <summary>
    /// This dependency kind returns a result together with an outputUpdated flag, and NeedToBuild
    /// depends on that flag.
    /// </summary>
    private readonly IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, TSourceOutput>> _dependency;
    private readonly Func<TSourceOutput, TSelectedOutput> _selector;

    public ConcurrentSelectBlock(IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, TSourceOutput>> dependency, Func<TSourceOutput, TSelectedOutput> selector)
    {
        Argument.IsNull(selector);
        Argument.IsNull(dependency);

        _dependency = dependency;
        _selector = selector;
    }

    public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TInput> invalidator)
    {
        Argument.IsNull(invalidator);
        Argument.IsNull(changedInputsProvider);

        // The keys match the dependency's, so each changed upstream input invalidates the output
        // with that same key.
        invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs<TInput, TSourceOutput>(_dependency));
    }

    public TSelectedOutput BuildData(TInput input, Optional<TSelectedOutput> currentResult, IDependenciesEvaluator evaluator)
    {
        Argument.IsNull(input);
        Argument.IsNull(evaluator);

        // The updated flag is dropped here because NeedToBuild is the member that acts on it.
        var (sourceOutput, _) = evaluator.GetData(_dependency, input);
        return _selector(sourceOutput);
    }

    public void AskForPrefetch(TInput input, IPrefetcher evaluator)
    {
        Argument.IsNull(input);
        Argument.IsNull(evaluator);

        evaluator.AskForPrefetch(_dependency, input);
    }

    public bool NeedToBuild(TInput input, TSelectedOutput currentResult, IDependenciesEvaluator evaluator)
    {
        Argument.IsNull(input);
        Argument.IsNull(evaluator);

        // Returns true only when the dependency reports its output for this input as updated. The
        // selector is never consulted, and currentResult is not compared.
        return evaluator.GetData(_dependency, input).outputUpdated;
    }
}
