using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the view a family belongs to, or none.
/// </summary>
public interface IConcurrentViewOfFamilyProvider : IConcurrentCalculationBlock<RepositoryObjectId, Optional<RepositoryObjectId>>
{
}
