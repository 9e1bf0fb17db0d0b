using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the instances of a product model found in the repository.
/// </summary>
public interface IConcurrentInstancesOfProductProvider : IConcurrentCalculationBlock<ModelId, HashSet<ProductInstanceId>>
{
}
