using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives every product instance inside a product model, nested ones included.
/// </summary>
public interface IConcurrentInstancesInsideProductProvider : IConcurrentCalculationBlock<ModelId, IReadOnlyCollection<ProductInstanceId>>
{
}
