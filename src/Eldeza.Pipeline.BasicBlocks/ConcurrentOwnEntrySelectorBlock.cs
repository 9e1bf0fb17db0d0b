/*
 * Exposes one entry of a dictionary produced by another block: each consumer input is mapped by
 * the selector to an input of the original block, whose optional dictionary is looked up with the
 * consumer input as key. BuildData records which consumer inputs depend on each selected input and
 * the dictionary it saw; InvalidateInput re-evaluates changed selected inputs and invalidates only
 * consumers whose entry differs from the last seen dictionary. The dependent sets are plain hash
 * sets guarded by locks.
 */
using Eldeza.Functional;
using System.Collections.Concurrent;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Pipeline.BasicBlocks;

public sealed class ConcurrentOwnEntrySelectorBlock<TInput, TSelectedInput, TValue>
    : IConcurrentOwnEntrySelectorBlock<TInput, TSelectedInput, TValue>
    where TInput : IEquatable<TInput>
    where TSelectedInput : notnull
    where TValue : notnull
{
    private readonly IDependencyWithUpdatedState<IConcurrentCalculationBlock<TSelectedInput, Optional<ConstantDictionary<TInput, TValue>>>> _originalBlockDependency;
    private readonly Func<TInput, TSelectedInput> _inputSelector;
    /// <summary>
    /// Selected input to all consumer inputs that read through it; entries are added in SelectInput
    /// and not removed.
    /// </summary>
    private readonly ConcurrentDictionary<TSelectedInput, HashSet<TInput>> _inputsMapping = new();
    /// <summary>
    /// Last dictionary observed per selected input, the baseline for comparing entries.
    /// </summary>
    private readonly ConcurrentDictionary<TSelectedInput, Optional<ConstantDictionary<TInput, TValue>>> _lastSeenData = new();

    public ConcurrentOwnEntrySelectorBlock(
        IDependencyWithUpdatedState<IConcurrentCalculationBlock<TSelectedInput, Optional<ConstantDictionary<TInput, TValue>>>>
            originalBlockDependency,
        Func<TInput, TSelectedInput> inputSelector)
    {
        Guard.ThrowIf.Argument.IsNull(inputSelector);
        Guard.ThrowIf.Argument.IsNull(originalBlockDependency);
        _originalBlockDependency = originalBlockDependency;
        _inputSelector = inputSelector;
    }

    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<TInput> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator);
        Guard.ThrowIf.Argument.IsNull(invalidator);
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

        foreach (var inputToOriginalBlock in changedInputsProvider.GetChangedInputs(_originalBlockDependency))
        {
            if (_inputsMapping.TryGetValue(inputToOriginalBlock, out var dependentInputs))
            {
                Optional<ConstantDictionary<TInput, TValue>> data;
                try
                {
                    var (newData, isUpdated) = evaluator.GetData(_originalBlockDependency, inputToOriginalBlock);
                    // If the original block reports its result was not updated, the dependents
                    // keep their outputs and the baseline stays.
                    if (!isUpdated)
                    {
                        continue;
                    }

                    data = newData;
                }
                catch (DependencyEvaluationFailedException)
                {
                    // On failure the baseline is dropped and every dependent is invalidated, so
                    // the next comparison starts from nothing.
                    _lastSeenData.TryRemove(inputToOriginalBlock, out _);
                    InvalidateAll(dependentInputs, invalidator);
                    continue;
                }

                // Example: baseline {a:1, b:2} and new data {a:1, b:3} with dependents a and b
                // invalidates only b. With no baseline every dependent is invalidated.
                if (_lastSeenData.TryGetValue(inputToOriginalBlock, out var lastSeenData))
                {
                    InvalidateChangedEntries(dependentInputs, lastSeenData, data, invalidator);
                }
                else
                {
                    InvalidateAll(dependentInputs, invalidator);
                }

                _lastSeenData[inputToOriginalBlock] = data;
            }
        }
    }

    public Optional<TValue> BuildData(
        TInput input,
        Optional<Optional<TValue>> currentResult,
        IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        Guard.ThrowIf.Argument.IsNull(evaluator);

        var inputToOriginalBlock = SelectInput(input);
        var data = evaluator.GetData(_originalBlockDependency, inputToOriginalBlock).result;
        // TryAdd keeps an existing baseline, so a build does not overwrite the data
        // InvalidateInput last compared against.
        _lastSeenData.TryAdd(inputToOriginalBlock, data);

        return GetEntry(data, input);
    }

    public void AskForPrefetch(TInput input, IPrefetcher evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        Guard.ThrowIf.Argument.IsNull(evaluator);
        evaluator.AskForPrefetch(_originalBlockDependency, _inputSelector(input));
    }

    private static void InvalidateAll(HashSet<TInput> dependentInputs, IOutputInvalidator<TInput> invalidator)
    {
        lock (dependentInputs)
        {
            foreach (var dependentInput in dependentInputs)
            {
                invalidator.InvalidateOutput(dependentInput);
            }
        }
    }

    private static void InvalidateChangedEntries(
        HashSet<TInput> dependentInputs,
        Optional<ConstantDictionary<TInput, TValue>> lastSeenData,
        Optional<ConstantDictionary<TInput, TValue>> data,
        IOutputInvalidator<TInput> invalidator)
    {
        lock (dependentInputs)
        {
            foreach (var dependentInput in dependentInputs)
            {
                if (GetEntry(lastSeenData, dependentInput) != GetEntry(data, dependentInput))
                {
                    invalidator.InvalidateOutput(dependentInput);
                }
            }
        }
    }

    /// <summary>
    /// No value when the dictionary itself is absent or has no entry for the input.
    /// </summary>
    private static Optional<TValue> GetEntry(Optional<ConstantDictionary<TInput, TValue>> data, TInput input)
        => data.HasValue && data.Value.TryGetValue(input, out var value) ? new(value) : Optional<TValue>.None;

    private TSelectedInput SelectInput(TInput input)
    {
        var inputToOriginalBlock = _inputSelector(input);
        // The consumer is registered before the original block is evaluated, so it is tracked even
        // if evaluation throws.
        var inputsFromConsumer = _inputsMapping.GetOrAdd(inputToOriginalBlock, static _ => new());

        lock (inputsFromConsumer)
        {
            inputsFromConsumer.Add(input);
        }

        return inputToOriginalBlock;
    }
}
