namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Attaches a family of facade <typeparamref name="TFamily"/> to the instances whose description data <typeparamref name="TDescriptionData"/> asks for it.
/// </summary>
public interface IConcurrentFamilyAttacher<TDescriptionData, TFamily> : IConcurrentFamilyAttacher
{
}
