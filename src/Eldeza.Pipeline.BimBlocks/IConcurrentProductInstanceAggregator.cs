using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Aggregates the data <typeparamref name="TSource"/> of the instances inside a product instance into <typeparamref name="TAggregatedData"/>.
/// </summary>
public interface IConcurrentProductInstanceAggregator<TSource, TAggregatedData> : IConcurrentCalculationBlock<ProductInstanceId, Optional<TAggregatedData>>
{
}
