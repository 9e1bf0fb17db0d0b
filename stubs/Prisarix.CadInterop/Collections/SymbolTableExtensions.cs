// Stand-in for the CAD host's interop library (Prisarix.CadInterop): new records of symbol tables.
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Collections
{
    public static class SymbolTableExtensions
    {
        /// <summary>
        /// An entry for a new record of the (opened) table.
        /// </summary>
        public static SymbolTableEntry<T> NewSymbolTableEntry<T>(this IDbSymbolTable table) where T : class, ICadDbObject
        {
            return new SymbolTableEntry<T>((DbSymbolTable)table);
        }

        /// <summary>An entry for a new block of the (opened) block table.</summary>
        public static SymbolTableEntry<T> NewBlockTableEntry<T>(this IDbBlockTable table) where T : class, ICadDbObject => table.NewSymbolTableEntry<T>();
    }
}
