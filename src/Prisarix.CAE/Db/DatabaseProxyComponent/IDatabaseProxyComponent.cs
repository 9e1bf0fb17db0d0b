using System;

namespace Prisarix.CAE.Db.DatabaseProxyComponent
{
    /// <summary>
    /// Доступ к таблицам открытой базы данных по типу записи.
    /// </summary>
    public interface IDatabaseProxyComponent
    {
        /// <summary>
        /// Таблица записей заданного типа или null, если такой таблицы в базе нет.
        /// </summary>
        IDbTableProxy? GetDb(Type dataType);
    }
}
