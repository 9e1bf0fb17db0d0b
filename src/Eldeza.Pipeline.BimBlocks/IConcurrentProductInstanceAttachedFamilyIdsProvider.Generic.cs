namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the ids of the families of facade <typeparamref name="TFacade"/> attached to a product instance.
/// </summary>
public interface IConcurrentProductInstanceAttachedFamilyIdsProvider<TFacade> : IConcurrentProductInstanceAttachedFamilyIdsProvider
{
}
