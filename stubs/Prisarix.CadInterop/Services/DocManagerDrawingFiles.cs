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
    /// the database the path was first read into (empty at first).
    /// </summary>
    public static class DocManagerDrawingFiles
    {
        private static readonly ConcurrentDictionary<string, CadDatabaseId> ReadDatabases = new(StringComparer.OrdinalIgnoreCase);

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
            var id = document?.DatabaseId ?? ReadDatabases.GetOrAdd(fullPath, static _ => CadDatabaseId.New());
            database = new TemporaryDatabase(new CadDatabaseCookie(id));
            return true;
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

            ReadDatabases[fullPath] = database;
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

            var source = new CadDatabaseCookie(ReadDatabases.GetOrAdd(fullPath, static _ => CadDatabaseId.New()));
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
