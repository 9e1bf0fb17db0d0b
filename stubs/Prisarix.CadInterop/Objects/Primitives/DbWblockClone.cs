// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's clone of records from one database into another (wblock clone).
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Database;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Clones named records (layers) of a database into a symbol table of another database.
    /// </summary>
    public static class DbWblockClone
    {
        /// <summary>
        /// Clones the source's records into the destination table of the given id: a record whose name the table does not
        /// hold is added as a copy; one whose name it holds is kept (<see cref="DuplicateRecordCloning.Ignore"/>) or takes the
        /// clone's properties (<see cref="DuplicateRecordCloning.Replace"/>). The mapping pairs each source id with its
        /// destination record's id. A record id of another database than the source is an error when errors are reported,
        /// and is skipped when not.
        /// </summary>
        public static DbIdMappingCookie WblockCloneObjects(this CadDatabaseCookie source, IReadOnlyList<ObjectId> ids, ObjectId ownerId,
            CadDatabaseCookie destination, DuplicateRecordCloning duplicateRecordCloning, bool reportError)
        {
            ArgumentNullException.ThrowIfNull(source);
            ArgumentNullException.ThrowIfNull(ids);
            ArgumentNullException.ThrowIfNull(destination);

            var mapping = new DbIdMappingCookie(source, destination);
            var sourceDatabase = CadDatabase.Of(source.Id);
            var table = CadDatabase.Of(destination.Id).Get<DbSymbolTable>(ownerId);
            foreach (var id in ids)
            {
                if (!sourceDatabase.TryGet(id, out var dbObject) || dbObject is not DbSymbolTableRecord record)
                {
                    if (reportError)
                    {
                        throw new ArgumentException($"The source database holds no record {id}.", nameof(ids));
                    }

                    continue;
                }

                if (!table.Has(record.Name))
                {
                    var copy = record is DbLayerTableRecord ? new DbLayerTableRecord(record.Name) : new DbSymbolTableRecord(record.Name);
                    CopyProperties(record, copy);
                    mapping.Add(id, table.Add(copy));
                    continue;
                }

                var existingId = table.GetAt(record.Name, false);
                if (duplicateRecordCloning == DuplicateRecordCloning.Replace)
                {
                    CopyProperties(record, CadDatabase.Of(destination.Id).Get<DbSymbolTableRecord>(existingId));
                }

                mapping.Add(id, existingId);
            }

            return mapping;
        }

        /// <summary>
        /// A layer's visibility, plotting, transparency and line weight; its line type stays the destination's (an id of the
        /// source database means nothing in the destination).
        /// </summary>
        private static void CopyProperties(DbSymbolTableRecord from, DbSymbolTableRecord to)
        {
            if (from is not DbLayerTableRecord fromLayer || to is not DbLayerTableRecord toLayer)
            {
                return;
            }

            toLayer.IsFrozen = fromLayer.IsFrozen;
            toLayer.IsOff = fromLayer.IsOff;
            toLayer.IsPlottable = fromLayer.IsPlottable;
            toLayer.Transparency = fromLayer.Transparency;
            toLayer.LineWeight = fromLayer.LineWeight;
        }
    }
}
