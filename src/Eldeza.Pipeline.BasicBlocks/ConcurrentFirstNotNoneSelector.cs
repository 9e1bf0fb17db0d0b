using Eldeza.Functional;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// A block that picks an output from the first dependency with a value, or <see cref="Optional{T}.None"/> if both dependencies are not present
/// </summary>
/// <typeparam name="TInput">The pipeline input type</typeparam>
/// <typeparam name="TOutput">The outputs type in both of the dependencies</typeparam>
internal sealed class ConcurrentFirstNotNoneSelector<TInput, TOutput> : IConcurrentFirstNotNoneSelector<TInput, TOutput>
{
	private readonly IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput>>> _dependency1;
	private readonly IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput>>> _dependency2;

	/// <summary>
	/// Initializes a new instance of the <see cref="ConcurrentFirstNotNoneSelector{TInput, TOutput}"/> class
	/// </summary>
	/// <param name="dependency1">The first dependency</param>
	/// <param name="dependency2">The second dependency</param>
	public ConcurrentFirstNotNoneSelector(IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput>>> dependency1, IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput>>> dependency2)
	{
		Guard.ThrowIf.Argument.IsNull(dependency2);
		Guard.ThrowIf.Argument.IsNull(dependency1);

		_dependency1 = dependency1;
		_dependency2 = dependency2;
	}

	/// <summary>
	/// Invalidates the block's output for the specified input
	/// </summary>
	public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TInput> invalidator)
	{
		Guard.ThrowIf.Argument.IsNull(invalidator);
		Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

		// Either dependency changing can change which value is picked, so changes from both are
		// invalidated.
		invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs<TInput, Optional<TOutput>>(_dependency1));
		invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs<TInput, Optional<TOutput>>(_dependency2));
	}

	/// <summary>
	/// Builds data for the specified input
	/// </summary>
	public Optional<TOutput> BuildData(TInput input, Optional<Optional<TOutput>> currentResult, IDependenciesEvaluator evaluator)
	{
		Guard.ThrowIf.Argument.IsNull(input);
		Guard.ThrowIf.Argument.IsNull(evaluator);

		// Both dependencies are always read, even when the first already has a value; this keeps
		// reading both consistent with invalidating and prefetching both.
		var data1 = evaluator.GetData<TInput, Optional<TOutput>>(_dependency1, input);
		var data2 = evaluator.GetData<TInput, Optional<TOutput>>(_dependency2, input);

		if (!data1.HasValue && !data2.HasValue)
		{
			return Optional<TOutput>.None;
		}

		// The first dependency wins whenever it has a value; the second is used only as a
		// fallback, so swapping the constructor arguments changes the result.
		return data1.HasValue ? data1.Value : data2.Value;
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

		// Both are prefetched because BuildData always reads both for the same input.
		evaluator.AskForPrefetch<TInput, Optional<TOutput>>(_dependency1, input);
		evaluator.AskForPrefetch<TInput, Optional<TOutput>>(_dependency2, input);
	}
}
