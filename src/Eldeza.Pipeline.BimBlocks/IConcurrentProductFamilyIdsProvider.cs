using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the ids of a product's families.
/// </summary>
public interface IConcurrentProductFamilyIdsProvider : IConcurrentFamilyIdsProvider<ModelId>
{
}
