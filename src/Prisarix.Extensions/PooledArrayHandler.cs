using System;
using System.Buffers;

namespace Prisarix.Extensions;

/// <summary>
/// Массив, взятый из пула: при освобождении возвращается в пул.
/// </summary>
public readonly struct PooledArrayHandler<T> : IDisposable
{
    private readonly ArrayPool<T> _pool;
    private readonly T[] _array;

    public PooledArrayHandler(ArrayPool<T> pool, T[] array)
    {
        _pool = pool;
        _array = array;
    }

    public void Dispose()
    {
        _pool.Return(_array);
    }
}
