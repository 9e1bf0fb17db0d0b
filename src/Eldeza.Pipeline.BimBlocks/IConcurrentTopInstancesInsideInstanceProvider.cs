using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the product instances on the top level of a product instance's product, seen inside that instance.
/// </summary>
public interface IConcurrentTopInstancesInsideInstanceProvider : IConcurrentCalculationBlock<ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>
{
}
