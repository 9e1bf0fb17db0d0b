namespace Eldeza.Pipeline;

/// <summary>
/// A taggable dependency on a block of type <typeparamref name="TBlock"/>: each read tells besides
/// the data whether it was updated since this dependency last read it.
/// </summary>
public interface IDependencyWithUpdatedState<out TBlock> : IDependency
{
}
