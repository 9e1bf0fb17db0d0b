/*
 * Looks up the database tables by record type or by name, always searching the list copied at
 * construction. A lookup by type throws KeyNotFoundException when no table matches, while a lookup
 * by name returns null; when two tables match, the first one wins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Data
{
    /// <summary>
    /// Таблицы базы по типу записи.
    /// </summary>
    internal sealed class DataTypedSourceCollection : IDataTypedSourceCollection
    {
        public DataTypedSourceCollection(IEnumerable<IDataTypedSource> tables)
        {
            // Copied so later changes to the passed sequence do not show here.
            this._tables = tables.ToList();
        }

        public IDataTypedSource this[Type dataType] =>
            this._tables.FirstOrDefault(t => t.DataType == dataType)
            ?? throw new KeyNotFoundException($"В базе нет таблицы типа {dataType.FullName}.");

        public IDataTypedSource? this[string name] => this._tables.FirstOrDefault(t => t.Name == name);

        public IEnumerator<IDataTypedSource> GetEnumerator() => this._tables.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

        private readonly List<IDataTypedSource> _tables;
    }
}
