// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the factory of new database records.
using System;
using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Prisarix.CadInterop.Objects
{
    public static partial class CadPrimitivesFactory
    {
        /// <summary>
        /// Makes the entry a new text style of the given name.
        /// </summary>
        public static SymbolTableEntry<IDbTextStyleTableRecord> CreateTextStyleTableRecord(SymbolTableEntry<IDbTextStyleTableRecord> entry, string name)
        {
            ArgumentNullException.ThrowIfNull(entry);
            return entry.With(new DbTextStyleTableRecord(name));
        }

        /// <summary>
        /// Makes the entry a new layer of the given name.
        /// </summary>
        public static SymbolTableEntry<IDbLayerTableRecord> CreateLayerTableRecord(SymbolTableEntry<IDbLayerTableRecord> entry, string name)
        {
            ArgumentNullException.ThrowIfNull(entry);
            return entry.With(new DbLayerTableRecord(name));
        }

        /// <summary>
        /// Makes a new custom entity for the block entry; it joins the block when appended.
        /// </summary>
        public static DbNewEntity<T> CreateEntity<T>(DbBlockTableRecordEntry<T> entry) where T : CustomObjects.CadDbEntityBase
        {
            ArgumentNullException.ThrowIfNull(entry);
            return new DbNewEntity<T>(entry.Record);
        }

        /// <summary>
        /// Makes a new table in the entry's block (of the given id) and appends it; it comes back opened for write.
        /// </summary>
        public static IMcTable CreateMcTable(DbBlockTableRecordEntry<IMcTable> entry, ObjectId ownerId)
        {
            ArgumentNullException.ThrowIfNull(entry);
            if (!entry.Record.Id.Equals(ownerId))
            {
                throw new ArgumentException("The owner is not the entry's block.", nameof(ownerId));
            }

            var table = new McTable();
            entry.Record.AppendEntity(table);
            table.Open(entry.Record.Application ?? throw new InvalidOperationException("The block is not open."), OpenMode.ForWrite);
            return table;
        }

        /// <summary>
        /// Makes the entry a new block of the given name.
        /// </summary>
        public static SymbolTableEntry<IDbBlockTableRecord> CreateBlockTableRecord(this SymbolTableEntry<IDbBlockTableRecord> entry, string name)
        {
            ArgumentNullException.ThrowIfNull(entry);
            return entry.With(new DbBlockTableRecord(name));
        }
    }
}

