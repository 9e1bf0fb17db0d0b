using System.Diagnostics.CodeAnalysis;

namespace Eldeza.FasterKV;

/// <summary>
/// A key-value cache kept in a FASTER store on disk, with the records in memory bounded by heap size.
/// </summary>
public interface IConcurrentFasterKVCache<TFasterKey, TFasterValue>
    where TFasterKey : class, IFasterKey
    where TFasterValue : class, IFasterValue
{
    /// <summary>
    /// Reads the value stored under the key, from memory or from disk.
    /// </summary>
    bool TryGetValue(TFasterKey key, [MaybeNullWhen(false)] out TFasterValue value);

    /// <summary>
    /// Stores the value under the key, replacing any value stored before.
    /// </summary>
    void Set(TFasterKey key, TFasterValue value);
}
