namespace Eldeza.FasterKV;

/// <summary>
/// A key kept in a FASTER cache; its heap size counts towards the cache's heap limit.
/// </summary>
public interface IFasterKey
{
    /// <summary>
    /// The upper bound of the key's heap size, in bytes.
    /// </summary>
    long SizeInBytes { get; }
}
