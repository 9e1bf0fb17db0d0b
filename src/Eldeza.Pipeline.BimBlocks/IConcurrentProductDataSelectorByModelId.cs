using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives a product's data by its model id.
/// </summary>
public interface IConcurrentProductDataSelectorByModelId<TData> : IConcurrentCalculationBlock<ModelId, TData>
{
}
