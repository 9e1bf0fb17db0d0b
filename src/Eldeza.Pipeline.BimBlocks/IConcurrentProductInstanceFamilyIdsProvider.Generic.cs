using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the ids of a product instance's families of facade <typeparamref name="TFacade"/>, its product's families included.
/// </summary>
public interface IConcurrentProductInstanceFamilyIdsProvider<TFacade> : IConcurrentProductInstanceFamilyIdsProvider
{
}
