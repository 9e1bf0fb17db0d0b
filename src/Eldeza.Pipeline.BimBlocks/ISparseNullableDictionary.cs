/*
 * Writable form of the read-only sparse dictionary, adding an indexer setter, TryAdd and Add for
 * reference-type values.
 */
namespace Eldeza.Pipeline.BimBlocks;

public interface ISparseNullableDictionary<TKey, TValue> : IReadOnlySparseNullableDictionary<TKey, TValue>
    where TValue : class
{
    new TValue this[TKey key] { get; set; }
    bool TryAdd(TKey key, TValue value);
    void Add(TKey key, TValue value);
}
