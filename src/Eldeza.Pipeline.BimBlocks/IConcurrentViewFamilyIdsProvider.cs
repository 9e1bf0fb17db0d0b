using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the ids of a view's families.
/// </summary>
public interface IConcurrentViewFamilyIdsProvider : IConcurrentFamilyIdsProvider<RepositoryObjectId>
{
}
