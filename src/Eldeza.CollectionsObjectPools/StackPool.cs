/*
 * Shares one lazily built stack pool per element type, created on the first read of Instance; its
 * nested policy empties each stack handed back.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.ObjectPool;
using Prisarix.Common.Guard;

namespace Eldeza.CollectionsObjectPools;

public static class StackPool<T>
{
    /// <summary>
    /// Thread-safe by default, so only one pool is built per element type.
    /// </summary>
    private static readonly Lazy<ObjectPool<Stack<T>>> Lazy = new(
        () =>
        {
            var provider = new DefaultObjectPoolProvider();
            var policy = new PooledObjectPolicy();

            return provider.Create(policy);
        });

    public static ObjectPool<Stack<T>> Instance => Lazy.Value;

    private sealed class PooledObjectPolicy : IPooledObjectPolicy<Stack<T>>
    {
        public Stack<T> Create()
        {
            return new Stack<T>();
        }

        /// <summary>
        /// Returning true lets the pool retain the cleared stack.
        /// </summary>
        public bool Return(Stack<T> set)
        {
            Guard.ThrowIf.Argument.IsNull(set);
            set.Clear();
            return true;
        }
    }
}
