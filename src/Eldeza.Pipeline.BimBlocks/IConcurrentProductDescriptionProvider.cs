using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives a product's description of type <typeparamref name="TDescription"/>, or none when the product has none.
/// </summary>
public interface IConcurrentProductDescriptionProvider<TDescription> : IConcurrentCalculationBlock<RepositoryObjectId, Optional<TDescription>>
{
}
