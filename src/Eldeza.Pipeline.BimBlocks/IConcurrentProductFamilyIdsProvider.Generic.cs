namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the ids of a product's families of facade <typeparamref name="TFacade"/>.
/// </summary>
public interface IConcurrentProductFamilyIdsProvider<TFacade> : IConcurrentProductFamilyIdsProvider
{
}
