// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a symbol table of a drawing database.
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// Named records in the order they were added; names compare ignoring case.
    /// </summary>
    public abstract class DbSymbolTable : CadDbObject, IDbSymbolTable
    {
        private readonly List<DbSymbolTableRecord> _records = new();

        /// <summary>
        /// Adds the record to the table's database, owned by the table.
        /// </summary>
        public ObjectId Add(DbSymbolTableRecord record)
        {
            ArgumentNullException.ThrowIfNull(record);
            if (Has(record.Name))
            {
                throw new ArgumentException($"The table already holds '{record.Name}'.", nameof(record));
            }

            var id = Database.Add(record, Id);
            _records.Add(record);
            return id;
        }

        public ObjectId[] GetTableRecords(bool skipErased)
        {
            return _records.Where(record => !skipErased || !record.IsErased).Select(record => record.Id).ToArray();
        }

        public bool Has(string name) => Find(name, false) is not null;

        public ObjectId GetAt(string name, bool openErased)
        {
            return Find(name, openErased)?.Id ?? throw new KeyNotFoundException($"The table holds no '{name}'.");
        }

        private DbSymbolTableRecord? Find(string name, bool withErased)
        {
            return _records.FirstOrDefault(record => (withErased || !record.IsErased)
                && string.Equals(record.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
