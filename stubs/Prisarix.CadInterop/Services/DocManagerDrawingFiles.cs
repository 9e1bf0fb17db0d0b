// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the document manager's reading of drawing files.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Reads a drawing file into a database without opening a document. The stand-in keeps no drawing
    /// format: an existing file reads as the database of the document open under that path, else as
    /// the database last saved under it (kept as the file's content while the file exists), else as
    /// the database it is read into (empty at first, freed when its last reader disposes it).
    /// </summary>
    public static class DocManagerDrawingFiles
    {
        private static readonly ConcurrentDictionary<string, CadDatabaseId> ReadDatabases = new(StringComparer.OrdinalIgnoreCase);
        private static readonly ConcurrentDictionary<string, CadDatabaseId> SavedDatabases = new(StringComparer.OrdinalIgnoreCase);
        private static readonly object FilesRoot = new();

        public static bool TryReadDatabase(this DocManager docManager, string path, out TemporaryDatabase database)
        {
            ArgumentNullException.ThrowIfNull(docManager);
            ArgumentNullException.ThrowIfNull(path);
            database = null!;
            if (!File.Exists(path))
            {
                return false;
            }

            var fullPath = Path.GetFullPath(path);
            var document = docManager.Documents.FirstOrDefault(
                document => string.Equals(Path.GetFullPath(document.Name), fullPath, StringComparison.OrdinalIgnoreCase));
            CadDatabaseId id;
            lock (FilesRoot)
            {
                id = document?.DatabaseId ?? ContentOf(fullPath);
                docManager.Hold(id);
            }

            database = new TemporaryDatabase(new CadDatabaseCookie(id), () =>
            {
                lock (FilesRoot)
                {
                    docManager.LetGo(id);
                    ForgetIfFreed(fullPath, id);
                }
            });
            return true;
        }

        /// <summary>
        /// The database the file reads as when no document has it open: the one saved under it, else the one it is
        /// read into. Saved files deleted since are let go first.
        /// </summary>
        private static CadDatabaseId ContentOf(string fullPath)
        {
            foreach (var (savedPath, savedId) in SavedDatabases)
            {
                if (!File.Exists(savedPath) && SavedDatabases.TryRemove(new(savedPath, savedId)))
                {
                    Objects.Database.CadDatabase.LetGo(savedId);
                }
            }

            return SavedDatabases.TryGetValue(fullPath, out var saved) ? saved : ReadDatabases.GetOrAdd(fullPath, static _ => CadDatabaseId.New());
        }

        /// <summary>
        /// Drops the path's read database once it is freed, so the next read starts from an empty one.
        /// </summary>
        private static void ForgetIfFreed(string fullPath, CadDatabaseId id)
        {
            if (!Objects.Database.CadDatabase.IsOpen(id))
            {
                ReadDatabases.TryRemove(new(fullPath, id));
            }
        }

        /// <summary>
        /// Saves the database under the path: the file is made where it is missing, and the path reads from then on as
        /// this database (a document open under the path still comes first).
        /// </summary>
        internal static void Save(CadDatabaseId database, string path)
        {
            ArgumentNullException.ThrowIfNull(path);
            var fullPath = Path.GetFullPath(path);
            if (!File.Exists(fullPath))
            {
                using (new FileStream(fullPath, FileMode.CreateNew)) { }
            }

            lock (FilesRoot)
            {
                if (!SavedDatabases.TryGetValue(fullPath, out var previous) || !previous.Equals(database))
                {
                    Objects.Database.CadDatabase.Hold(database);
                    SavedDatabases[fullPath] = database;
                    if (previous is not null)
                    {
                        Objects.Database.CadDatabase.LetGo(previous);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the drawing file into the destination as a new block of the name: the block takes copies of the model
        /// space entities of the database the file reads as. The stand-in keeps no external references, so overlays are
        /// never met. Throws when the file does not exist or the destination holds a block of the name.
        /// </summary>
        public static ObjectId InsertDwgAsBlockViaXref(this CadDatabaseCookie destination, string path, string blockName, bool overlaysAllowed)
        {
            ArgumentNullException.ThrowIfNull(destination);
            ArgumentNullException.ThrowIfNull(blockName);
            var fullPath = Path.GetFullPath(path ?? throw new ArgumentNullException(nameof(path)));
            if (!File.Exists(fullPath))
            {
                throw new FileNotFoundException("The drawing file does not exist.", fullPath);
            }

            CadDatabaseCookie source;
            lock (FilesRoot)
            {
                source = new CadDatabaseCookie(ContentOf(fullPath));
                Objects.Database.CadDatabase.Hold(source.Id);
            }

            try
            {
                return InsertAsBlock(source, destination, blockName);
            }
            finally
            {
                lock (FilesRoot)
                {
                    Objects.Database.CadDatabase.LetGo(source.Id);
                    ForgetIfFreed(fullPath, source.Id);
                }
            }
        }

        private static ObjectId InsertAsBlock(CadDatabaseCookie source, CadDatabaseCookie destination, string blockName)
        {
            var sourceDatabase = Objects.Database.CadDatabase.Of(source.Id);
            var sourceModelSpace = sourceDatabase.Get<Objects.Database.DbBlockTableRecord>(
                sourceDatabase.Get<Objects.Database.DbBlockTable>(sourceDatabase.BlockTableId).SpaceRecordId());
            var destinationDatabase = Objects.Database.CadDatabase.Of(destination.Id);
            var blockTable = destinationDatabase.Get<Objects.Database.DbBlockTable>(destinationDatabase.BlockTableId);
            if (blockTable.Has(blockName))
            {
                throw new ArgumentException($"The drawing holds a block '{blockName}' already.", nameof(blockName));
            }

            var blockId = blockTable.Add(new Objects.Database.DbBlockTableRecord(blockName));
            source.WblockCloneObjects(sourceModelSpace.NewIterator().ToArray(), blockId, destination, DuplicateRecordCloning.Ignore, false, false);
            return blockId;
        }
    }
}
