using System;

namespace Prisarix.CAE.Db.DatabaseProxyComponent
{
    /// <summary>
    /// Таблица открытой базы данных.
    /// </summary>
    public interface IDbTableProxy
    {
        /// <summary>
        /// Записи таблицы типа <typeparamref name="T"/>, удовлетворяющие условию, — массивом <c>T[]</c>.
        /// </summary>
        object Select<T>(Func<T, bool> predicate);
    }
}
