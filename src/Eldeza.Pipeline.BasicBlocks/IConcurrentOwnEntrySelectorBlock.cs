using Eldeza.Functional;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Gives for each input its own entry of the dictionary another block has for the input selected
/// from it.
/// </summary>
public interface IConcurrentOwnEntrySelectorBlock<TInput, TSelectedInput, TValue> : IConcurrentCalculationBlock<TInput, Optional<TValue>>
{
}
