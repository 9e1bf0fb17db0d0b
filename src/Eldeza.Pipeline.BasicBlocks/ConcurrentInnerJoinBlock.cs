using Eldeza.Functional;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// A block that picks a pari of outputs from both of the dependencies if both are present for the specific input, otherwise <see cref="Optional{T}.None"/>
/// </summary>
/// <typeparam name="TInput">The pipeline input type</typeparam>
/// <typeparam name="TOutput1">The output type of the first dependency</typeparam>
/// <typeparam name="TOutput2">The output type of the second dependency</typeparam>
public sealed class ConcurrentInnerJoinBlock<TInput, TOutput1, TOutput2> : IConcurrentInnerJoinBlock<TInput, TOutput1, TOutput2>
{
	private readonly IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput1>>> _dependency1;
	private readonly IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput2>>> _dependency2;

	/// <summary>
	/// Initializes a new instance of the <see cref="ConcurrentInnerJoinBlock{TInput, TOutput1, TOutput2}"/> class
	/// </summary>
	/// <param name="dependency1">The first dependency</param>
	/// <param name="dependency2">The second dependency</param>
	public ConcurrentInnerJoinBlock(IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput1>>> dependency1, IDependency<IConcurrentCalculationBlock<TInput, Optional<TOutput2>>> dependency2)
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

		// Invalidation covers both dependencies even though BuildData may not read the second one,
		// so a later change there is never missed.
		invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs<TInput, Optional<TOutput1>>(_dependency1));
		invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs<TInput, Optional<TOutput2>>(_dependency2));
	}

	/// <summary>
	/// Builds data for the specified input
	/// </summary>
	public Optional<(TOutput1, TOutput2)> BuildData(TInput input, Optional<Optional<(TOutput1, TOutput2)>> currentResult, IDependenciesEvaluator evaluator)
	{
		Guard.ThrowIf.Argument.IsNull(input);
		Guard.ThrowIf.Argument.IsNull(evaluator);

		var data1 = evaluator.GetData<TInput, Optional<TOutput1>>(_dependency1, input);

		// The second dependency is only read when the first has a value; a missing first value
		// short-circuits the join to None.
		if (!data1.HasValue)
		{
			return Optional<(TOutput1, TOutput2)>.None;
		}

		var data2 = evaluator.GetData<TInput, Optional<TOutput2>>(_dependency2, input);
		if (!data2.HasValue)
		{
			return Optional<(TOutput1, TOutput2)>.None;
		}

		// Result is present only when both sides are present, for example values 3 and "a" give
		// (3, "a").
		return (data1.Value, data2.Value);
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

		// Both are prefetched even though the second may go unread, trading possible extra work
		// for not waiting on it later.
		evaluator.AskForPrefetch<TInput, Optional<TOutput1>>(_dependency1, input);
		evaluator.AskForPrefetch<TInput, Optional<TOutput2>>(_dependency2, input);
	}
}
