namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the ids of a view's families of facade <typeparamref name="TFacade"/>.
/// </summary>
public interface IConcurrentViewFamilyIdsProvider<TFacade> : IConcurrentViewFamilyIdsProvider
{
}
