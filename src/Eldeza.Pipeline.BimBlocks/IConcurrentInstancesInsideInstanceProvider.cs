using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives every product instance inside a product instance.
/// </summary>
public interface IConcurrentInstancesInsideInstanceProvider : IConcurrentCalculationBlock<ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>
{
}
