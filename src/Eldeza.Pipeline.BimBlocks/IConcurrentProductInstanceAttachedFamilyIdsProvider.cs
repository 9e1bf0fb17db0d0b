using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the ids of the families attached to a product instance.
/// </summary>
public interface IConcurrentProductInstanceAttachedFamilyIdsProvider : IConcurrentAttachedFamilyIdsProvider<ProductInstanceId>
{
}
