/*
 * Turns an upstream concurrent block into a sink that is marked as a side-effect block and whose
 * output is always None. Each input is invalidated when the dependency reports it changed.
 * Building that input pulls the dependency's data for it and discards the value.
 */
using Eldeza.Functional;
using Eldeza.Pipeline;
using Prisarix.Common.Guard;

namespace Eldeza.Pipeline.BasicBlocks;

public sealed class ConcurrentTerminalBlock<TInput, TOutput> : IConcurrentCalculationBlock<TInput, None>, ISideEffectBlock
{
    /// <summary>
    /// This is a plain dependency, so GetData hands back the result without an updated flag.
    /// </summary>
    private readonly IDependency<IConcurrentCalculationBlock<TInput, TOutput>> _dependency;

    public ConcurrentTerminalBlock(IDependency<IConcurrentCalculationBlock<TInput, TOutput>> dependency)
    {
        Argument.IsNull(dependency);

        _dependency = dependency;
    }

    public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TInput> invalidator)
    {
        Argument.IsNull(invalidator);
        Argument.IsNull(changedInputsProvider);

        // The upstream keys are reused unchanged, so a changed upstream input invalidates the
        // terminal output with the same key.
        invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs<TInput, TOutput>(_dependency));
    }

    public None BuildData(TInput input, Optional<None> currentResult, IDependenciesEvaluator evaluator)
    {
        Argument.IsNull(input);
        Argument.IsNull(evaluator);

        // The call is made only so that the dependency is evaluated for this input. Its result is
        // ignored.
        evaluator.GetData(_dependency, input);
        return default;
    }

    public void AskForPrefetch(TInput input, IPrefetcher evaluator)
    {
        Argument.IsNull(input);
        Argument.IsNull(evaluator);

        evaluator.AskForPrefetch(_dependency, input);
    }
}
