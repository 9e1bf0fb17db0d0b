using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives a view's description of type <typeparamref name="TDescription"/>, or none when the view has none.
/// </summary>
public interface IConcurrentViewDescriptionProvider<TDescription> : IConcurrentCalculationBlock<RepositoryObjectId, Optional<TDescription>>
{
}
