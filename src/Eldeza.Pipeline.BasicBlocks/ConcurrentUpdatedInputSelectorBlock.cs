/*
 * Evaluates an upstream block under a key derived from each input and returns that block's output
 * unchanged. While building, it records which original inputs produced each selected key.
 * InvalidateInput reverses that map: each changed upstream key invalidates every original input
 * recorded under it, but only when the upstream output was updated or its evaluation failed. An
 * input that has never gone through BuildData has no entry in the map. Such an input is not
 * invalidated here.
 */
using System.Collections.Concurrent;
using Eldeza.Functional;
using Eldeza.Pipeline;
using Prisarix.Common.Guard;

namespace Eldeza.Pipeline.BasicBlocks;

public sealed class ConcurrentUpdatedInputSelectorBlock<TInput, TSelectedInput, TOutput> :
    IConcurrentUpdatedInputSelectorBlock<TInput, TSelectedInput, TOutput>
{
    private readonly IDependencyWithUpdatedState<IConcurrentCalculationBlock<TSelectedInput, TOutput>> _originalBlockDependency;
    private readonly Func<TInput, TSelectedInput> _inputSelector;

    /// <summary>
    /// Maps each selected key to the original inputs built from it. For example, with a selector x
    /// =&gt; x.Id, building A and B that share Id 1 gives {1: {A, B}}. This class only adds entries
    /// and never removes them.
    /// </summary>
    private readonly ConcurrentDictionary<TSelectedInput, HashSet<TInput>> _inputsMapping =
        new ConcurrentDictionary<TSelectedInput, HashSet<TInput>>();

    public ConcurrentUpdatedInputSelectorBlock(IDependencyWithUpdatedState<IConcurrentCalculationBlock<TSelectedInput, TOutput>> originalBlockDependency, Func<TInput, TSelectedInput> inputSelector)
    {
        Argument.IsNull(inputSelector);
        Argument.IsNull(originalBlockDependency);

        _originalBlockDependency = originalBlockDependency;
        _inputSelector = inputSelector;
    }

    public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TInput> invalidator)
    {
        Argument.IsNull(evaluator);
        Argument.IsNull(invalidator);
        Argument.IsNull(changedInputsProvider);

        var insertedItems = changedInputsProvider.GetChangedInputs<TSelectedInput, TOutput>(_originalBlockDependency);

        foreach (var changedInput in insertedItems)
        {
            // If the key is missing from the map, no built input depends on it and nothing is
            // invalidated. If the upstream output was not updated, the recorded inputs keep their
            // results.
            if (_inputsMapping.TryGetValue(changedInput, out var hashSets) && IsOriginalDataUpdatedOrFailed(changedInput, evaluator))
            {
                // The lock matches the one in SelectInput, because HashSet is not thread-safe and
                // a concurrent build may be adding to this set.
                lock (hashSets)
                {
                    foreach (var input in hashSets)
                    {
                        invalidator.InvalidateOutput(input);
                    }
                }
            }
        }
    }

    public TOutput BuildData(TInput input, Optional<TOutput> currentResult, IDependenciesEvaluator evaluator)
    {
        Argument.IsNull(input);
        Argument.IsNull(evaluator);


        // SelectInput records the mapping before the upstream lookup, so this input is registered
        // even if GetData then throws.
        var data = evaluator.GetData(_originalBlockDependency, SelectInput(input)).result;
        return data;
    }

    public void AskForPrefetch(TInput input, IPrefetcher evaluator)
    {
        Argument.IsNull(input);
        Argument.IsNull(evaluator);

        // Calls the selector directly rather than SelectInput, so a prefetch never adds to the
        // mapping.
        evaluator.AskForPrefetch(_originalBlockDependency, _inputSelector(input));
    }

    private bool IsOriginalDataUpdatedOrFailed(TSelectedInput selectedInput, IDependenciesEvaluator evaluator)
    {
        try
        {
            return evaluator.GetData(_originalBlockDependency, selectedInput).outputUpdated;
        }
        catch (DependencyEvaluationFailedException)
        {
            // An evaluation failure counts as an update, so the inputs mapped to this key are
            // invalidated in that case too.
            return true;
        }
    }

    private TSelectedInput SelectInput(TInput input)
    {
        var selectedInput = _inputSelector(input);
        // GetOrAdd stores a single set for each key even if two threads race, so all callers lock
        // and fill the same instance.
        var inputsHashSet = _inputsMapping.GetOrAdd(selectedInput, _ => new HashSet<TInput>());

        lock (inputsHashSet)
        {
            inputsHashSet.Add(input);
        }

        return selectedInput;
    }
}
