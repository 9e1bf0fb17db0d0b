namespace Eldeza.Pipeline.BimBlocks;

public sealed partial class TinyHashSet<TValue>
{
    /// <summary>
    /// The single value counts one; otherwise the set's count, or none when neither is held.
    /// </summary>
    public int Count => _singleId.HasValue ? 1 : _set?.Count ?? 0;
}
