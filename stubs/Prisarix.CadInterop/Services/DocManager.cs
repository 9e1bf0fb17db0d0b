// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's document manager.
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// The open documents, the last opened one active. The databases it opens are held while a document
    /// or a caller holds them (see <see cref="Objects.Database.CadDatabase"/>) and freed at the host's exit.
    /// </summary>
    public sealed class DocManager : IDisposable
    {
        private readonly List<CadDocumentCookie> _documents = new();
        private readonly List<(CadDocumentCookie Document, string String)> _sentStrings = new();
        private readonly object _syncRoot = new();
        private readonly Dictionary<string, CadDatabaseId> _databasesByPath = new();
        private readonly List<CadDatabaseId> _heldDatabases = new();

        public IReadOnlyList<CadDocumentCookie> Documents
        {
            get
            {
                lock (_syncRoot)
                {
                    return _documents.ToList();
                }
            }
        }

        public CadDocumentCookie? ActiveDocument()
        {
            lock (_syncRoot)
            {
                return _documents.LastOrDefault();
            }
        }

        public CadDocumentCookie Open(string name)
        {
            ArgumentNullException.ThrowIfNull(name);
            var document = new CadDocumentCookie(name, CadDatabaseId.New()) { Activator = Activate };
            lock (_syncRoot)
            {
                _documents.Add(document);
                Hold(document.DatabaseId);
            }

            return document;
        }

        /// <summary>
        /// Queues the string on the active document's command line, to run as typed.
        /// </summary>
        public void SendStringToExecute(string @string, bool activate, bool wrapUpInactiveDoc, bool echoString)
        {
            ArgumentNullException.ThrowIfNull(@string);
            lock (_syncRoot)
            {
                var document = _documents.LastOrDefault() ?? throw new InvalidOperationException("No document is open.");
                _sentStrings.Add((document, @string));
            }
        }

        /// <summary>
        /// The strings sent to documents' command lines, in the order they were sent.
        /// </summary>
        public IReadOnlyList<(CadDocumentCookie Document, string String)> SentStrings
        {
            get
            {
                lock (_syncRoot)
                {
                    return _sentStrings.ToList();
                }
            }
        }

        public IReadOnlyList<CadDocumentCookie> GetDocuments() => Documents;

        /// <summary>
        /// Opens the drawing kept under the path, or makes a new one there; the stand-in keeps drawings in memory.
        /// </summary>
        public CadDatabaseId OpenOrCreateDatabase(string path)
        {
            ArgumentNullException.ThrowIfNull(path);
            lock (_syncRoot)
            {
                if (!_databasesByPath.TryGetValue(path, out var id))
                {
                    id = CadDatabaseId.New();
                    _databasesByPath.Add(path, id);
                    Hold(id);
                }

                Hold(id);
                return id;
            }
        }

        /// <summary>
        /// Keeps the database under the path, where the next <see cref="OpenOrCreateDatabase"/> of that path finds it,
        /// and lets go of the caller's hold on it.
        /// </summary>
        public void WriteAndReleaseDatabase(CadDatabaseCookie database, string path)
        {
            ArgumentNullException.ThrowIfNull(database);
            ArgumentNullException.ThrowIfNull(path);
            lock (_syncRoot)
            {
                if (!_databasesByPath.TryGetValue(path, out var written) || !written.Equals(database.Id))
                {
                    Hold(database.Id);
                    if (written is not null)
                    {
                        LetGo(written);
                    }
                }

                _databasesByPath[path] = database.Id;
                LetGo(database.Id);
            }
        }

        public bool Close(CadDocumentCookie document)
        {
            ArgumentNullException.ThrowIfNull(document);
            if (!Documents.Contains(document))
            {
                return false;
            }

            TellReactors(reactor => reactor.DocumentToBeDestroyed(Application!.CreateEnvironment(), document));
            lock (_syncRoot)
            {
                _documents.Remove(document);
            }

            TellReactors(reactor => reactor.DocumentDestroyed(Application!.CreateEnvironment(), document.FileName));
            lock (_syncRoot)
            {
                _zooms.Remove(document);
                LetGo(document.DatabaseId);
            }

            return true;
        }

        /// <summary>
        /// Makes the drawing file from the template (an empty file where the template is missing) without opening it; false when the file cannot be written.
        /// </summary>
        public bool TryNewDocument(string path, string templatePath, DatabaseVisualStyle visualStyle)
        {
            ArgumentNullException.ThrowIfNull(path);
            ArgumentNullException.ThrowIfNull(templatePath);
            try
            {
                if (System.IO.File.Exists(templatePath))
                {
                    System.IO.File.Copy(templatePath, path, false);
                }
                else
                {
                    using (new System.IO.FileStream(path, System.IO.FileMode.CreateNew)) { }
                }

                return true;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the drawing file as the active document; false when the file does not exist.
        /// </summary>
        public bool TryAppContextOpenDocument(string path, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out CadDocumentCookie document)
        {
            ArgumentNullException.ThrowIfNull(path);
            if (!System.IO.File.Exists(path))
            {
                document = null;
                return false;
            }

            var opened = Open(System.IO.Path.GetFullPath(path));
            TellReactors(reactor => reactor.DocumentCreated(Application!.CreateEnvironment(), opened));
            document = opened;
            return true;
        }

        /// <summary>
        /// Makes the open document the active one.
        /// </summary>
        internal void Activate(CadDocumentCookie document)
        {
            lock (_syncRoot)
            {
                if (_documents.Remove(document))
                {
                    _documents.Add(document);
                }
            }
        }

        /// <summary>
        /// Opens a new, unsaved drawing made from the template as the active document.
        /// </summary>
        public CadDocumentCookie AppContextNewDocument(string templatePath)
        {
            ArgumentNullException.ThrowIfNull(templatePath);
            var document = Open($"Drawing{System.Threading.Interlocked.Increment(ref _newDocumentCount)}.dwg");
            TellReactors(reactor => reactor.DocumentCreated(Application!.CreateEnvironment(), document));
            return document;
        }

        private int _newDocumentCount;

        /// <summary>
        /// The application whose document manager reactors hear of documents opened and closed.
        /// </summary>
        internal CadApplication? Application { get; set; }

        /// <summary>
        /// Tells each registered document manager reactor, in the order they were registered.
        /// </summary>
        private void TellReactors(Action<Reactors.ApplicationReactors.IDocManagerReactor> tell)
        {
            if (Application is null)
            {
                return;
            }

            foreach (var reactor in Application.DocManagerReactorRegistrator.Reactors)
            {
                tell(reactor);
            }
        }

        /// <summary>
        /// The open document of the database; null when none is open.
        /// </summary>
        public CadDocumentCookie? Document(CadDatabaseCookie database)
        {
            ArgumentNullException.ThrowIfNull(database);
            return Documents.FirstOrDefault(document => document.DatabaseId.Equals(database.Id));
        }

        /// <summary>
        /// How many times the drawings were regenerated.
        /// </summary>
        public int RegenCount { get; private set; }

        /// <summary>
        /// Regenerates the drawings of the open documents.
        /// </summary>
        public void Regen() => RegenCount++;

        /// <summary>
        /// Makes a new empty database with no document and no path.
        /// </summary>
        public CadDatabaseId CreateEmptyDatabase()
        {
            var id = CadDatabaseId.New();
            Hold(id);
            return id;
        }

        /// <summary>
        /// Lets go of a database opened without a document: no path opens it again, and it is freed unless a
        /// document or another caller holds it.
        /// </summary>
        public void ReleaseDatabase(CadDatabaseCookie database)
        {
            ArgumentNullException.ThrowIfNull(database);
            lock (_syncRoot)
            {
                foreach (var path in _databasesByPath.Where(pair => pair.Value.Equals(database.Id)).Select(pair => pair.Key).ToArray())
                {
                    _databasesByPath.Remove(path);
                    LetGo(database.Id);
                }

                LetGo(database.Id);
            }
        }

        /// <summary>
        /// Holds the database for one of this manager's documents, callers or paths.
        /// </summary>
        internal void Hold(CadDatabaseId id)
        {
            lock (_syncRoot)
            {
                Objects.Database.CadDatabase.Hold(id);
                _heldDatabases.Add(id);
            }
        }

        /// <summary>
        /// Lets go of one hold this manager took on the database; a database it does not hold is left alone.
        /// </summary>
        internal void LetGo(CadDatabaseId id)
        {
            lock (_syncRoot)
            {
                if (_heldDatabases.Remove(id))
                {
                    Objects.Database.CadDatabase.LetGo(id);
                }
            }
        }

        /// <summary>
        /// The host's exit: its documents are gone and every database this manager still holds is freed.
        /// </summary>
        public void Dispose()
        {
            lock (_syncRoot)
            {
                foreach (var id in _heldDatabases)
                {
                    Objects.Database.CadDatabase.LetGo(id);
                }

                _heldDatabases.Clear();
                _documents.Clear();
                _databasesByPath.Clear();
                _zooms.Clear();
            }
        }
        /// <summary>
        /// Zooms the document's view to the extents, with a margin of the given share of their size around them.
        /// </summary>
        public void ZoomTo(CadDocumentCookie document, DbExtents extents, double relativePanningMargin)
        {
            ArgumentNullException.ThrowIfNull(document);
            lock (_syncRoot)
            {
                _zooms[document] = (extents, relativePanningMargin);
            }
        }

        /// <summary>
        /// The extents and margin the document's view was last zoomed to; null when it was not.
        /// </summary>
        public (DbExtents Extents, double RelativePanningMargin)? ZoomedTo(CadDocumentCookie document)
        {
            lock (_syncRoot)
            {
                return _zooms.TryGetValue(document, out var zoom) ? zoom : null;
            }
        }

        private readonly Dictionary<CadDocumentCookie, (DbExtents Extents, double RelativePanningMargin)> _zooms = new();
    }
}
