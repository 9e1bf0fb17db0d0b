using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the facade type of a family, or null for an unknown family.
/// </summary>
public interface IConcurrentFamilyTypeProvider : IConcurrentCalculationBlock<RepositoryObjectId, Type?>
{
}
