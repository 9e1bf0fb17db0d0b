// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a new record of a symbol table, not yet appended.
using System;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Collections
{
    /// <summary>
    /// A record made for an opened table (by <see cref="CadPrimitivesFactory"/>); Append adds it to
    /// the table and hands it back opened for write.
    /// </summary>
    public sealed class SymbolTableEntry<T> where T : class, ICadDbObject
    {
        private readonly DbSymbolTable _table;
        private DbSymbolTableRecord? _record;

        internal SymbolTableEntry(DbSymbolTable table)
        {
            _table = table;
        }

        internal SymbolTableEntry<T> With(DbSymbolTableRecord record)
        {
            _record = record;
            return this;
        }

        public T Append()
        {
            var record = _record ?? throw new InvalidOperationException("No record was made for the entry.");
            _table.Add(record);
            record.Open(_table.Application ?? throw new InvalidOperationException("The table is not open."), OpenMode.ForWrite);
            return (T)(object)record;
        }
    }
}
