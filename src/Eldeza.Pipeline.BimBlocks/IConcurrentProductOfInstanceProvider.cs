using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the product of a product instance (by the instance's repository object id), or none for an unknown instance.
/// </summary>
public interface IConcurrentProductOfInstanceProvider : IConcurrentCalculationBlock<RepositoryObjectId, Optional<RepositoryObjectId>>
{
}
