using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the top instances of a product model: the instances nested directly in it.
/// </summary>
public interface IConcurrentTopInstancesOfProductProvider : IConcurrentCalculationBlock<ModelId, ConstantList<RepositoryObjectId>>
{
}
