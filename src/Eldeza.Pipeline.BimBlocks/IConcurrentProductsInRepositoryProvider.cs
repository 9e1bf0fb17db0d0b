using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the model ids of the products in the repository.
/// </summary>
public interface IConcurrentProductsInRepositoryProvider : IConcurrentCalculationBlock<None, IReadOnlyCollection<ModelId>>
{
}
