using Microsoft.Extensions.ObjectPool;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Вспомогательные операции над пулами объектов.
/// </summary>
public static class ObjectPoolExtensions
{
    /// <summary>
    /// Берёт объект из пула в <paramref name="pooledObject"/>; освобождение возвращённого
    /// обработчика возвращает объект в пул.
    /// </summary>
    public static PooledObjectHandler<T> GetHandler<T>(this ObjectPool<T> pool, out T pooledObject)
        where T : class
    {
        Guard.ThrowIf.Argument.IsNull(pool);

        pooledObject = pool.Get();
        return new PooledObjectHandler<T>(pool, pooledObject);
    }
}
