using Eldeza.Functional;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// An implementation of an action block that supports concurrent calculations
/// </summary>
public sealed class ConcurrentActionBlock<TInput, TOutput> : IConcurrentCalculationBlock<TInput, None>, ISideEffectBlock
{
	private readonly IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, TOutput>> _dependency;
	private readonly Action<TInput, TOutput> _action;

	/// <summary>
	/// Initializes a new instance of the <see cref="ConcurrentActionBlock{TInput, TOutput}"/> class
	/// </summary>
	/// <param name="dependency">The dependency that provides the block's input</param>
	/// <param name="action">The action to perform for the specific input</param>
	public ConcurrentActionBlock(IDependencyWithUpdatedState<IConcurrentCalculationBlock<TInput, TOutput>> dependency, Action<TInput, TOutput> action)
	{
		Guard.ThrowIf.Argument.IsNull(dependency);
		Guard.ThrowIf.Argument.IsNull(action);

		_dependency = dependency;
		_action = action;
	}

	/// <summary>
	/// Invalidates the block's output for the specified input
	/// </summary>
	public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TInput> invalidator)
	{
		Guard.ThrowIf.Argument.IsNull(invalidator);
		Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

		// Outputs are invalidated exactly for the inputs whose upstream results changed, since the
		// action runs on the same input keys as the dependency.
		invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs<TInput, TOutput>(_dependency));
	}

	/// <summary>
	/// Builds data for the specified input
	/// </summary>
	/// <param name="input">The input to build data for</param>
	/// <param name="currentResult">The block's output produced by the block for the specified input on one of the latest calls to <see cref="BuildData"/></param>
	/// <param name="evaluator">The interface used by the block to obtain data inside the <see cref="BuildData"/> method</param>
	/// <returns>The actual result produce by the block for the specified input</returns>
	public None BuildData(TInput input, Optional<None> currentResult, IDependenciesEvaluator evaluator)
	{
		Guard.ThrowIf.Argument.IsNull(input);
		Guard.ThrowIf.Argument.IsNull(evaluator);

		var (data, present) = evaluator.GetData<TInput, TOutput>(_dependency, input);
		// When the dependency has no data for this input the action is skipped, but the block
		// still reports completion with the default value.
		if (present)
		{
			_action(input, data);
		}

		// The block produces nothing of its own; the returned value only marks the input as
		// processed.
		return default;
	}

	/// <summary>
	/// Asks the block to prefetch data for the specified input if needed
	/// </summary>
	/// <param name="input">An input to prefetch</param>
	/// <param name="evaluator">The dependency evaluator used by the current pipline</param>
	public void AskForPrefetch(TInput input, IPrefetcher evaluator)
	{
		Guard.ThrowIf.Argument.IsNull(input);
		Guard.ThrowIf.Argument.IsNull(evaluator);

		// Prefetch is forwarded unchanged because this block reads the dependency with the very
		// same input.
		evaluator.AskForPrefetch<TInput, TOutput>(_dependency, input);
	}
}
