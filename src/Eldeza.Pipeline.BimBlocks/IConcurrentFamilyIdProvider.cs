using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the facade id of a family.
/// </summary>
public interface IConcurrentFamilyIdProvider : IConcurrentCalculationBlock<RepositoryObjectId, FamilyFacadeId>
{
}
