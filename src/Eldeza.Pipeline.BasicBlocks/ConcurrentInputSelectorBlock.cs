using System.Collections.Concurrent;
using Eldeza.Functional;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// A block that is used to elect the particular original input and pass it as an input to an other block
/// </summary>
/// <typeparam name="TInput">The input type of the partial pipeline</typeparam>
/// <typeparam name="TSelectedInput">The input type that is selected from the original input</typeparam>
/// <typeparam name="TOutput">The original block result type</typeparam>
public sealed class ConcurrentInputSelectorBlock<TInput, TSelectedInput, TOutput> : IConcurrentInputSelectorBlock<TInput, TSelectedInput, TOutput>
{
	private readonly IDependency<IConcurrentCalculationBlock<TSelectedInput, TOutput>> _originalBlockDependency;
	private readonly Func<TInput, TSelectedInput> _inputSelector;
	/// <summary>
	/// Maps each selected input back to every original input that selected it, so a change to one
	/// selected input can invalidate all of them; entries are only ever added, never removed.
	/// </summary>
	private readonly ConcurrentDictionary<TSelectedInput, HashSet<TInput>> _inputsMapping = new ();

	/// <summary>
	/// Initializes a new instance of the <see cref="ConcurrentInputSelectorBlock{TInput, TSelectedInput, TOutput}"/> class
	/// </summary>
	/// <param name="originalBlockDependency">An original block wich will receive selected input</param>
	/// <param name="inputSelector">The function used to select the original input</param>
	public ConcurrentInputSelectorBlock(IDependency<IConcurrentCalculationBlock<TSelectedInput, TOutput>> originalBlockDependency, Func<TInput, TSelectedInput> inputSelector)
	{
		Guard.ThrowIf.Argument.IsNull(inputSelector);
		Guard.ThrowIf.Argument.IsNull(originalBlockDependency);

		_originalBlockDependency = originalBlockDependency;
		_inputSelector = inputSelector;
	}

	/// <summary>
	/// Invalidates the block's output for the specified input
	/// </summary>
	public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TInput> invalidator)
	{
		Guard.ThrowIf.Argument.IsNull(invalidator);
		Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

		// figure out which changed inputs are from the set
		var changedInputs = changedInputsProvider.GetChangedInputs<TSelectedInput, TOutput>(_originalBlockDependency);
		foreach (var changedInput in changedInputs)
		{
			// A changed selected input that no original input has selected yet has nothing to
			// invalidate here.
			if (_inputsMapping.TryGetValue(changedInput, out var associatedInputs))
			{
				// The set is locked because SelectInput may add to it concurrently, and HashSet
				// enumeration fails if modified during iteration.
				lock (associatedInputs)
				{
					foreach (var input in associatedInputs)
					{
						invalidator.InvalidateOutput(input);
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds data for the specified input
	/// </summary>
	/// <param name="input">The input to build data for</param>
	/// <param name="currentResult">The block's output produced by the block for the specified input on one of the latest calls to <see cref="BuildData"/></param>
	/// <param name="evaluator">The interface used by the block to obtain data inside the <see cref="BuildData"/> method</param>
	/// <returns>The actual result produce by the block for the specified input</returns>
	public TOutput BuildData(TInput input, Optional<TOutput> currentResult, IDependenciesEvaluator evaluator)
	{
		Guard.ThrowIf.Argument.IsNull(input);
		Guard.ThrowIf.Argument.IsNull(evaluator);

		// Selecting also records the mapping, which InvalidateInput later relies on to find
		// affected inputs.
		var selectedInput = SelectInput(input);

		return evaluator.GetData<TSelectedInput, TOutput>(_originalBlockDependency, selectedInput);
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

		// Prefetch records the mapping too, so an input only ever prefetched is still invalidated
		// when its selected input changes.
		var selectedInput = SelectInput(input);

		evaluator.AskForPrefetch<TSelectedInput, TOutput>(_originalBlockDependency, selectedInput);
	}

	private TSelectedInput SelectInput(TInput input)
	{
		var selectedInput = _inputSelector(input);
		// GetOrAdd may run the factory more than once under contention, but only one set is stored
		// and returned to all callers.
		var associatedInputsSet = _inputsMapping.GetOrAdd(selectedInput, static _ => new ());

		// Several original inputs can select the same key at once, and HashSet is not thread-safe,
		// so additions are serialized per set.
		lock (associatedInputsSet)
		{
			associatedInputsSet.Add(input);
		}

		return selectedInput;
	}
}
