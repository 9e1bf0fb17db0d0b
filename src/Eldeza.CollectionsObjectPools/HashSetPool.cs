/*
 * Shares one lazily built hash set pool per element type, built on the first read of Instance,
 * whose nested policy empties each returned set.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.ObjectPool;
using Prisarix.Common.Guard;

namespace Eldeza.CollectionsObjectPools;

public static class HashSetPool<T>
{
    /// <summary>
    /// Thread-safe by default, so the factory runs once per element type.
    /// </summary>
    private static readonly Lazy<ObjectPool<HashSet<T>>> Lazy = new(
        () =>
        {
            var provider = new DefaultObjectPoolProvider();
            var policy = new PooledObjectPolicy();

            return provider.Create(policy);
        });

    public static ObjectPool<HashSet<T>> Instance => Lazy.Value;

    private sealed class PooledObjectPolicy : IPooledObjectPolicy<HashSet<T>>
    {
        public HashSet<T> Create()
        {
            return new HashSet<T>();
        }

        /// <summary>
        /// Clearing here means each later rental starts empty.
        /// </summary>
        public bool Return(HashSet<T> set)
        {
            Guard.ThrowIf.Argument.IsNull(set);
            set.Clear();
            return true;
        }
    }
}
