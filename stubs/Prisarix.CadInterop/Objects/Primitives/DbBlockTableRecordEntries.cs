// Stand-in for the CAD host's interop library (Prisarix.CadInterop): new entries of a block.
using System;
using Prisarix.CadInterop.Objects.Database;

namespace Prisarix.CadInterop.Objects.Primitives
{
    public static class DbBlockTableRecordEntries
    {
        /// <summary>
        /// The place a new entity takes in the block, which must be open for write.
        /// </summary>
        public static DbBlockTableRecordEntry<T> NewEntry<T>(this IDbBlockTableRecord record) where T : class
        {
            if (record is not DbBlockTableRecord { IsWriteEnabled: true } dbRecord)
            {
                throw new InvalidOperationException("The block is not open for write.");
            }

            return new DbBlockTableRecordEntry<T>(dbRecord);
        }
    }
}
