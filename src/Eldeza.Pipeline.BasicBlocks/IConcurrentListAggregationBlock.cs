namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Gathers for each input the outputs of its members into one collection.
/// </summary>
public interface IConcurrentListAggregationBlock<TInput, TIntermediate, TOutput> : IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TOutput>>
{
}
