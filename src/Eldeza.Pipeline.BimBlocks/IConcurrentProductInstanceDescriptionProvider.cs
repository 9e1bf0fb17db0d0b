using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives a product instance's description of type <typeparamref name="TDescription"/>, or none when the instance has none.
/// </summary>
public interface IConcurrentProductInstanceDescriptionProvider<TDescription> : IConcurrentCalculationBlock<ProductInstanceId, Optional<TDescription>>
{
}
