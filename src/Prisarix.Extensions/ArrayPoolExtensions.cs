using System.Buffers;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Вспомогательные операции над пулами массивов.
/// </summary>
public static class ArrayPoolExtensions
{
    /// <summary>
    /// Берёт из пула в <paramref name="array"/> массив длиной не меньше <paramref name="minimumLength"/>;
    /// освобождение возвращённого обработчика возвращает массив в пул.
    /// </summary>
    public static PooledArrayHandler<T> GetHandler<T>(this ArrayPool<T> pool, int minimumLength, out T[] array)
    {
        Guard.ThrowIf.Argument.IsNull(pool);

        array = pool.Rent(minimumLength);
        return new PooledArrayHandler<T>(pool, array);
    }
}
