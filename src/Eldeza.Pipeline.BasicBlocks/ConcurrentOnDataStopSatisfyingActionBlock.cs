/*
 * Calls an action for an input when its dependency stops producing a value: a build that sees a
 * value remembers the input, and a later build that sees none runs the action once and forgets it.
 * Invalidation and prefetch simply follow the single dependency.
 */
using Eldeza.Functional;
using Prisarix.Collections;

namespace Eldeza.Pipeline.BasicBlocks;

public sealed class ConcurrentOnDataStopSatisfyingActionBlock<TInput, TOutput> : IConcurrentCalculationBlock<TInput, None>, ISideEffectBlock
    where TInput : notnull
{
    private readonly IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput>>> _dependency;
    private readonly Action<TInput> _action;

    /// <summary>
    /// Inputs whose most recent build saw a value; shared across concurrent builds.
    /// </summary>
    private readonly ConcurrentHashSet<TInput> _haveDataLastTime = new();

    public ConcurrentOnDataStopSatisfyingActionBlock(
        IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput>>> dependency,
        Action<TInput> action)
    {
        Guard.ThrowIf.Argument.IsNull(dependency);
        Guard.ThrowIf.Argument.IsNull(action);
        _dependency = dependency;
        _action = action;
    }

    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<TInput> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator);
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
        invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs(_dependency));
    }

    public None BuildData(TInput input, Optional<None> currentResult, IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        Guard.ThrowIf.Argument.IsNull(evaluator);
        if (evaluator.GetData(_dependency, input).HasValue)
        {
            _haveDataLastTime.TryAdd(input);
        }
        else
        {
            // TryRemove succeeds only on the first no-value build after a value-producing one, so
            // an input that never had a value, or already lost it, does not fire the action again.
            if (_haveDataLastTime.TryRemove(input))
            {
                _action(input);
            }
        }

        return None.Value;
    }

    public void AskForPrefetch(TInput input, IPrefetcher evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        Guard.ThrowIf.Argument.IsNull(evaluator);
        evaluator.AskForPrefetch(_dependency, input);
    }
}
