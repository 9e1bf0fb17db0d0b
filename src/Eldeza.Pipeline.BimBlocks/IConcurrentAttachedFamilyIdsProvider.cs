using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the ids of the families attached to an object.
/// </summary>
public interface IConcurrentAttachedFamilyIdsProvider<TId> : IConcurrentCalculationBlock<TId, IReadOnlyCollection<FamilyId>>
{
}
