// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's clone of records and entities from one database into another (wblock clone).
using System;
using System.Collections.Generic;
using System.Linq;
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
        /// Clones the source's entities into the destination block of the given id (or, for a symbol table, its records as
        /// the overload above does). A block reference's copy inserts the destination block of its block's name: one the
        /// destination holds is used as it is; one it lacks is cloned first. An id that is no entity of
        /// the source (or one the stand-in cannot copy) is an error when errors are reported, and is skipped when not. The
        /// stand-in translates the copies' ids at once, whether or not translation is deferred.
        /// </summary>
        public static DbIdMappingCookie WblockCloneObjects(this CadDatabaseCookie source, IReadOnlyList<ObjectId> ids, ObjectId ownerId,
            CadDatabaseCookie destination, DuplicateRecordCloning duplicateRecordCloning, bool reportError, bool deferTranslation)
        {
            ArgumentNullException.ThrowIfNull(source);
            ArgumentNullException.ThrowIfNull(ids);
            ArgumentNullException.ThrowIfNull(destination);

            var destinationDatabase = CadDatabase.Of(destination.Id);
            if (!destinationDatabase.TryGet(ownerId, out var owner) || owner is not DbBlockTableRecord block)
            {
                return source.WblockCloneObjects(ids, ownerId, destination, duplicateRecordCloning, reportError);
            }

            var mapping = new DbIdMappingCookie(source, destination);
            var sourceDatabase = CadDatabase.Of(source.Id);
            foreach (var id in ids)
            {
                var copy = sourceDatabase.TryGet(id, out var dbObject) && dbObject is CadDbEntity entity
                    ? CopyOf(entity, destinationDatabase)
                    : null;
                if (copy is null)
                {
                    if (reportError)
                    {
                        throw new ArgumentException($"The source database holds no entity {id} the host can copy.", nameof(ids));
                    }

                    continue;
                }

                mapping.Add(id, Append(block, (CadDbEntity)dbObject!, copy));
            }

            return mapping;
        }

        /// <summary>
        /// Appends the copy to the block, and a 3D polyline's vertices to its copy.
        /// </summary>
        private static ObjectId Append(DbBlockTableRecord block, CadDbEntity entity, CadDbEntity copy)
        {
            var id = block.AppendEntity(copy);
            if (entity is Db3DPolyline polyline)
            {
                foreach (var vertex in polyline.Vertices)
                {
                    ((Db3DPolyline)copy).AppendVertex(new Db3DPolylineVertex(vertex));
                }
            }

            return id;
        }

        /// <summary>
        /// A copy of a drawn entity, not yet in a database.
        /// </summary>
        private static CadDbEntity? CopyOf(CadDbEntity entity, CadDatabase destination) => entity switch
        {
            DbLine line => new DbLine(line.StartPoint, line.EndPoint),
            DbArc arc => new DbArc(arc.Center, arc.Normal, arc.Radius, arc.StartAngle, arc.EndAngle),
            DbCircle circle => new DbCircle(circle.Center, circle.Normal, circle.Radius),
            Db3DPolyline => new Db3DPolyline(),
            DbPolyline polyline => CopyOf(polyline),
            DbSubDMesh mesh => new DbSubDMesh(mesh.Vertices, mesh.Faces),
            DbMText text => new DbMText(text.Contents)
            {
                Location = text.Location, Normal = text.Normal, Direction = text.Direction, TextHeight = text.TextHeight
            },
            DbBlockReference reference => CopyOf(reference, destination),
            DbAttributeDefinition definition => new DbAttributeDefinition(definition.Tag!, definition.Position, definition.Rotation),
            _ => null
        };

        private static DbPolyline CopyOf(DbPolyline polyline)
        {
            var copy = new DbPolyline { Normal = polyline.Normal, Elevation = polyline.Elevation };
            for (var i = 0; i < polyline.Vertices.Count; i++)
            {
                copy.AddVertexAt(i, polyline.Vertices[i]);
            }

            return copy;
        }

        private static DbBlockReference CopyOf(DbBlockReference reference, CadDatabase destination)
        {
            var sourceBlock = reference.Database.Get<DbBlockTableRecord>(reference.BlockTableRecord);
            var blockTable = destination.Get<DbBlockTable>(destination.BlockTableId);
            if (blockTable.Has(sourceBlock.Name))
            {
                return Reference(reference, blockTable.GetAt(sourceBlock.Name, false));
            }

            var blockId = blockTable.Add(new DbBlockTableRecord(sourceBlock.Name));
            var block = destination.Get<DbBlockTableRecord>(blockId);
            foreach (var id in sourceBlock.NewIterator())
            {
                var entity = reference.Database.Get<CadDbEntity>(id);
                if (CopyOf(entity, destination) is { } copy)
                {
                    Append(block, entity, copy);
                }
            }

            return Reference(reference, blockId);
        }

        private static DbBlockReference Reference(DbBlockReference reference, ObjectId blockId)
        {
            var referenceCopy = new DbBlockReference(blockId, reference.BlockTransform);
            if (reference.SpatialFilter is { } filter)
            {
                referenceCopy.SetSpatialFilter(filter, reference.IsSpatialFilterInverted);
            }

            return referenceCopy;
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
