using Eldeza.Functional;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Passes an optional stream on for the inputs a filter accepts.
/// </summary>
public interface IConcurrentWhereByInputBlock<TInput, TOutput> : IConcurrentCalculationBlock<TInput, Optional<TOutput>>
{
}
