using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the instances nested in a product model, grouped by the product they are instances of.
/// </summary>
public interface IConcurrentNestedInstancesOfProductProvider : IConcurrentCalculationBlock<ModelId, NestedInstancesGroupedByProduct>
{
}
