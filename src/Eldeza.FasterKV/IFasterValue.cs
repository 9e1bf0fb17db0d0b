namespace Eldeza.FasterKV;

/// <summary>
/// A value kept in a FASTER cache; its heap size counts towards the cache's heap limit.
/// </summary>
public interface IFasterValue
{
    /// <summary>
    /// The upper bound of the value's heap size, in bytes.
    /// </summary>
    long SizeInBytes { get; }
}
