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
    }
}
