using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the product instances on the top level of a product model, without the ones nested deeper.
/// </summary>
public interface IConcurrentTopInstancesInsideProductProvider : IConcurrentCalculationBlock<ModelId, IReadOnlyCollection<ProductInstanceId>>
{
}
