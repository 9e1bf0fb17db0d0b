using System;
using Microsoft.Extensions.ObjectPool;

namespace Prisarix.Extensions;

/// <summary>
/// Объект, взятый из пула: при освобождении возвращается в пул.
/// </summary>
public readonly struct PooledObjectHandler<T> : IDisposable
    where T : class
{
    private readonly ObjectPool<T> _pool;
    private readonly T _pooledObject;

    public PooledObjectHandler(ObjectPool<T> pool, T pooledObject)
    {
        _pool = pool;
        _pooledObject = pooledObject;
    }

    public void Dispose()
    {
        _pool.Return(_pooledObject);
    }
}
