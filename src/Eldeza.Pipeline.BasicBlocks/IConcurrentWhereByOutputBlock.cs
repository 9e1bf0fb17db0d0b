using Eldeza.Functional;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Passes an optional stream on where a filter accepts its value.
/// </summary>
public interface IConcurrentWhereByOutputBlock<TInput, TOutput> : IConcurrentCalculationBlock<TInput, Optional<TOutput>>
{
}
