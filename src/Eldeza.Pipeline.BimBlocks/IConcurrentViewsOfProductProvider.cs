using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the views of a product model.
/// </summary>
public interface IConcurrentViewsOfProductProvider : IConcurrentCalculationBlock<ModelId, IReadOnlyCollection<RepositoryObjectId>>
{
}
