using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the repository object id of a product by its model id.
/// </summary>
public interface IConcurrentModelIdToRepositoryObjectIdProvider : IConcurrentCalculationBlock<ModelId, RepositoryObjectId>
{
}
