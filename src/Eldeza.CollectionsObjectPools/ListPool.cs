/*
 * Shares one lazily built list pool per element type, created once on the first read of Instance
 * with a policy that empties returned lists.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.ObjectPool;

namespace Eldeza.CollectionsObjectPools;

public static class ListPool<T>
{
    private static readonly Lazy<ObjectPool<List<T>>> Lazy = new(CreateNew);

    public static ObjectPool<List<T>> Instance => Lazy.Value;

    private static ObjectPool<List<T>> CreateNew()
    {
        var provider = new DefaultObjectPoolProvider();
        var policy = new ListPooledObjectPolicy<T>();

        return provider.Create(policy);
    }
}
