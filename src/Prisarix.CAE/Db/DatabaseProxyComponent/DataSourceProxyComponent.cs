/*
 * Finds, in an opened data source, the table whose record type equals a requested type and wraps
 * it in a proxy that filters its stored objects. GetDb returns null when no table matches. Each
 * Select call reads the table afresh and returns a new T array.
 */
using System;
using System.Linq;
using Prisarix.Data;

namespace Prisarix.CAE.Db.DatabaseProxyComponent
{
    /// <summary>
    /// Доступ к таблицам источника данных, открытого приложением.
    /// </summary>
    public sealed class DataSourceProxyComponent : IDatabaseProxyComponent
    {
        /// <summary>
        /// Создаёт доступ к таблицам источника данных.
        /// </summary>
        public DataSourceProxyComponent(IDataSource dataSource)
        {
            Guard.ThrowIf.Argument.IsNull(dataSource, nameof(dataSource));
            this._dataSource = dataSource;
        }

        /// <inheritdoc />
        public IDbTableProxy? GetDb(Type dataType)
        {
            // Matching uses exact type equality, so a table of a subtype or base type is not
            // found; if several tables match, the first wins.
            IDataTypedSource? table = this._dataSource.DataTypedSources.FirstOrDefault(t => t.DataType == dataType);
            return table is null ? null : new TableProxy(table);
        }

        private sealed class TableProxy : IDbTableProxy
        {
            public TableProxy(IDataTypedSource table)
            {
                this._table = table;
            }

            public object Select<T>(Func<T, bool> predicate)
            {
                Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
                // OfType<T> skips stored objects that are null or not T, so a mismatched T yields
                // an empty array rather than an exception.
                return this._table.DataObjects.Select(o => o.Object).OfType<T>().Where(predicate).ToArray();
            }

            private readonly IDataTypedSource _table;
        }

        private readonly IDataSource _dataSource;
    }
}
