using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the ids of the families of an object.
/// </summary>
public interface IConcurrentFamilyIdsProvider<TId> : IConcurrentCalculationBlock<TId, IReadOnlyCollection<FamilyId>>
{
}
