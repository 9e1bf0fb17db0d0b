// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a drawing database.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// The objects of one drawing database, kept in memory by handle. A new database holds the
    /// block table with its model space, the layer table with layer "0", the line type table
    /// (ByBlock, ByLayer, Continuous), the text style table (Standard) and the named objects
    /// dictionary. A database is known by id while it is held: by an open document, by a caller that opened or
    /// read it, or as the content of a drawing file saved from it; the last holder letting go frees it, as
    /// the host frees a drawing when its document closes or its database is disposed.
    /// </summary>
    public sealed class CadDatabase
    {
        public const string ModelSpaceName = "*Model_Space";

        private static readonly ConcurrentDictionary<CadDatabaseId, CadDatabase> Databases = new();

        private static readonly object HoldRoot = new();

        private readonly Dictionary<long, CadDbObject> _objects = new();
        private int _holdCount;
        private readonly object _syncRoot = new();
        private long _lastHandle;

        private CadDatabase(CadDatabaseId id)
        {
            Id = id;
            BlockTableId = Add(new DbBlockTable(), default);
            LayerTableId = Add(new DbLayerTable(), default);
            LineTypeTableId = Add(new DbLineTypeTable(), default);
            TextStyleTableId = Add(new DbTextStyleTable(), default);
            NamedObjectsDictionaryId = Add(new DbDictionary(), default);
            Get<DbBlockTable>(BlockTableId).Add(new DbBlockTableRecord(ModelSpaceName));
            Get<DbLayerTable>(LayerTableId).Add(new DbLayerTableRecord("0"));
            var lineTypeTable = Get<DbLineTypeTable>(LineTypeTableId);
            lineTypeTable.Add(new DbSymbolTableRecord("ByBlock"));
            lineTypeTable.Add(new DbSymbolTableRecord("ByLayer"));
            lineTypeTable.Add(new DbSymbolTableRecord("Continuous"));
            CurrentTextStyleId = Get<DbTextStyleTable>(TextStyleTableId).Add(new DbSymbolTableRecord("Standard"));
        }

        public CadDatabaseId Id { get; }

        public ObjectId BlockTableId { get; }

        public ObjectId LayerTableId { get; }

        public ObjectId LineTypeTableId { get; }

        public ObjectId TextStyleTableId { get; }

        public ObjectId NamedObjectsDictionaryId { get; }

        /// <summary>
        /// The text style new texts take (the host's TEXTSTYLE); "Standard" in a new database.
        /// </summary>
        public ObjectId CurrentTextStyleId { get; }

        public static CadDatabase Of(CadDatabaseId id)
        {
            ArgumentNullException.ThrowIfNull(id);
            return Databases.GetOrAdd(id, static databaseId => new CadDatabase(databaseId));
        }

        /// <summary>
        /// Whether the database of the id is open (held, or made by <see cref="Of"/> and not freed).
        /// </summary>
        public static bool IsOpen(CadDatabaseId id)
        {
            ArgumentNullException.ThrowIfNull(id);
            return Databases.ContainsKey(id);
        }

        /// <summary>
        /// Keeps the database of the id for one more holder.
        /// </summary>
        internal static void Hold(CadDatabaseId id)
        {
            lock (HoldRoot)
            {
                Of(id)._holdCount++;
            }
        }

        /// <summary>
        /// One holder lets go of the database; it is freed when none is left. True when it is freed.
        /// </summary>
        internal static bool LetGo(CadDatabaseId id)
        {
            ArgumentNullException.ThrowIfNull(id);
            lock (HoldRoot)
            {
                if (Databases.TryGetValue(id, out var database) && --database._holdCount > 0)
                {
                    return false;
                }

                Databases.TryRemove(id, out _);
                return true;
            }
        }

        /// <summary>
        /// Keeps the object under the next handle, owned by the given object.
        /// </summary>
        public ObjectId Add(CadDbObject dbObject, ObjectId ownerId)
        {
            ArgumentNullException.ThrowIfNull(dbObject);
            lock (_syncRoot)
            {
                var id = new ObjectId(Id, ++_lastHandle);
                dbObject.SetId(this, id, ownerId);
                _objects.Add(id.Handle, dbObject);
                return id;
            }
        }

        public bool TryGet(ObjectId id, out CadDbObject? dbObject)
        {
            lock (_syncRoot)
            {
                dbObject = null;
                return Id.Equals(id.DatabaseId) && _objects.TryGetValue(id.Handle, out dbObject);
            }
        }

        /// <summary>
        /// The object itself, without opening it.
        /// </summary>
        public T Get<T>(ObjectId id) where T : CadDbObject
        {
            return TryGet(id, out var dbObject) && dbObject is T result
                ? result
                : throw new KeyNotFoundException($"No {typeof(T).Name} has the id {id}.");
        }

        /// <summary>
        /// The visual style the drawing's views are shown in.
        /// </summary>
        public DatabaseVisualStyle VisualStyle { get; set; }

        /// <summary>
        /// The drawing's line type scale (the host's LTSCALE); 1 in a new database.
        /// </summary>
        public double LtScale { get; set; } = 1;

        /// <summary>
        /// How many undo recording cookies keep the database's undo recording off.
        /// </summary>
        public int UndoRecordingOffCount { get; internal set; }

        /// <summary>
        /// The viewport the drawing is shown in (the host's active viewport); none (a null id) until set.
        /// </summary>
        public ObjectId ActiveViewportId { get; set; }
    }
}
