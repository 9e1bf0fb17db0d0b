// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the factory of new database records.
using System;
using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects
{
    public static class CadPrimitivesFactory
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
        /// Makes the entry a new block of the given name.
        /// </summary>
        public static SymbolTableEntry<IDbBlockTableRecord> CreateBlockTableRecord(SymbolTableEntry<IDbBlockTableRecord> entry, string name)
        {
            ArgumentNullException.ThrowIfNull(entry);
            return entry.With(new DbBlockTableRecord(name));
        }
    }
}
