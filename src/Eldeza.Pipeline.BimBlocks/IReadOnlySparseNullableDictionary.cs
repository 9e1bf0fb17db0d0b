namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// A read-only dictionary whose keys may hold null values. Values are reference types.
/// </summary>
public interface IReadOnlySparseNullableDictionary<TKey, TValue> : IReadOnlyCollection<KeyValuePair<TKey, TValue?>>
    where TValue : class
{
    TValue? this[TKey key] { get; }
}
