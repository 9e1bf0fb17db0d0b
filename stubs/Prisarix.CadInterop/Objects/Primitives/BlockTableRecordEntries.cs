// Stand-in for the CAD host's interop library (Prisarix.CadInterop): new entities of an opened block.
using System;
using Prisarix.CadInterop.Objects.Database;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Entries for the entities a factory makes in an opened block.
    /// </summary>
    public static class BlockTableRecordEntries
    {
        public static BlockTableRecordEntry<T> NewEntry<T>(this IDbBlockTableRecord record) where T : class, ICadDbEntity
        {
            ArgumentNullException.ThrowIfNull(record);
            return new BlockTableRecordEntry<T>((DbBlockTableRecord)record);
        }
    }
}
