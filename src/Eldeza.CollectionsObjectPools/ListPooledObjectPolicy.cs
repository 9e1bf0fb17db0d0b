/*
 * Creates empty lists for the pool and empties returned ones, keeping them eligible for reuse.
 */
using System.Collections.Generic;
using Microsoft.Extensions.ObjectPool;
using Prisarix.Common.Guard;

namespace Eldeza.CollectionsObjectPools;

public sealed class ListPooledObjectPolicy<T> : IPooledObjectPolicy<List<T>>
{
    public List<T> Create()
    {
        return new List<T>();
    }

    /// <summary>
    /// Clear keeps the list's capacity.
    /// </summary>
    public bool Return(List<T> set)
    {
        Guard.ThrowIf.Argument.IsNull(set);
        set.Clear();
        return true;
    }
}
