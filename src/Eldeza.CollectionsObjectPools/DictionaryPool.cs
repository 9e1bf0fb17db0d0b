/*
 * Shares one lazily built dictionary pool per key and value type pair, whose policy empties the
 * dictionaries handed back to it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.ObjectPool;

namespace Eldeza.CollectionsObjectPools;

public static class DictionaryPool<TKey, TValue>
{
    /// <summary>
    /// Default Lazy mode is thread-safe, so CreateNew runs once.
    /// </summary>
    private static readonly Lazy<ObjectPool<Dictionary<TKey, TValue>>> Lazy = new(CreateNew);

    public static ObjectPool<Dictionary<TKey, TValue>> Instance => Lazy.Value;

    private static ObjectPool<Dictionary<TKey, TValue>> CreateNew()
    {
        var provider = new DefaultObjectPoolProvider();
        var policy = new DictionaryPooledObjectPolicy<TKey, TValue>();

        return provider.Create(policy);
    }
}
