using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the families of a product instance: its own attached families and its product's.
/// </summary>
public interface IConcurrentFamiliesForProductInstanceProvider : IConcurrentCalculationBlock<ProductInstanceId, FamiliesInElementDictionary>
{
}
