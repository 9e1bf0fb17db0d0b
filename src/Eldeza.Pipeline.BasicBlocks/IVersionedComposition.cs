namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// A collection that knows what was added and removed since the composition it was made from, so
/// blocks read only the changed members.
/// </summary>
public interface IVersionedComposition<T> : IReadOnlyCollection<T>
{
    long Version { get; }

    /// <summary>
    /// The version of the composition this one was made from.
    /// </summary>
    long PreviousVersion { get; }

    IReadOnlyCollection<T> Added { get; }

    IReadOnlyCollection<T> Removed { get; }

    bool Contains(T item);
}
