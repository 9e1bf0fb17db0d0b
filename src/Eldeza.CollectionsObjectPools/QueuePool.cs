/*
 * Shares one lazily built queue pool per element type, created on the first read of Instance; its
 * nested policy empties each returned queue.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.ObjectPool;
using Prisarix.Common.Guard;

namespace Eldeza.CollectionsObjectPools
{
    public static class QueuePool<T>
    {
        /// <summary>
        /// Default Lazy mode is thread-safe, so concurrent first reads build just one pool.
        /// </summary>
        private static readonly Lazy<ObjectPool<Queue<T>>> Lazy = new(
            () =>
            {
                var provider = new DefaultObjectPoolProvider();
                var policy = new PooledObjectPolicy();

                return provider.Create(policy);
            });

        public static ObjectPool<Queue<T>> Instance => Lazy.Value;

        private sealed class PooledObjectPolicy : IPooledObjectPolicy<Queue<T>>
        {
            public Queue<T> Create()
            {
                return new Queue<T>();
            }

            /// <summary>
            /// Returning true lets the pool keep the queue.
            /// </summary>
            public bool Return(Queue<T> queue)
            {
                Guard.ThrowIf.Argument.IsNull(queue);
                queue.Clear();
                return true;
            }
        }
    }
}
