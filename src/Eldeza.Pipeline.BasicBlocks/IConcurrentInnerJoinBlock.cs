using Eldeza.Functional;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Pairs for each input the outputs of two optional streams when both have a value.
/// </summary>
public interface IConcurrentInnerJoinBlock<TInput, TOutput1, TOutput2> : IConcurrentCalculationBlock<TInput, Optional<(TOutput1, TOutput2)>>
{
}
