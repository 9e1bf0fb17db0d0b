/*
 * Tells the pool how to make fresh dictionaries and how to reset returned ones so they can be
 * reused.
 */
using System.Collections.Generic;
using Microsoft.Extensions.ObjectPool;
using Prisarix.Common.Guard;

namespace Eldeza.CollectionsObjectPools;

public sealed class DictionaryPooledObjectPolicy<TKey, TValue> : IPooledObjectPolicy<Dictionary<TKey, TValue>>
{
    public Dictionary<TKey, TValue> Create()
    {
        return new Dictionary<TKey, TValue>();
    }

    /// <summary>
    /// Returning true lets the pool retain the dictionary after clearing it.
    /// </summary>
    public bool Return(Dictionary<TKey, TValue> dictionary)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary);
        dictionary.Clear();
        return true;
    }
}
