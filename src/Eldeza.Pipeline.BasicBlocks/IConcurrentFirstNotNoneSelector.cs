using Eldeza.Functional;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Takes for each input the first of two optional outputs that has a value.
/// </summary>
public interface IConcurrentFirstNotNoneSelector<TInput, TOutput> : IConcurrentCalculationBlock<TInput, Optional<TOutput>>
{
}
