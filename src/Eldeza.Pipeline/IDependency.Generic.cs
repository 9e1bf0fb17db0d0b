namespace Eldeza.Pipeline;

/// <summary>
/// A plain dependency on a block of type <typeparamref name="TBlock"/>; its reads go through the
/// evaluator, the changed inputs provider and the prefetcher.
/// </summary>
public interface IDependency<out TBlock> : IDependency
{
}
