// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the handle of an open document.
using System;
using System.Threading;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// An open document: its file name and the id of its database.
    /// </summary>
    public sealed class CadDocumentCookie
    {
        public CadDocumentCookie(string name, CadDatabaseId databaseId)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            DatabaseId = databaseId ?? throw new ArgumentNullException(nameof(databaseId));
            Database = new CadDatabaseCookie(databaseId);
        }

        public string Name { get; }

        /// <summary>
        /// The document's drawing file; the stand-in opens documents by their file name.
        /// </summary>
        public string FileName => Name;

        public CadDatabaseId DatabaseId { get; }

        /// <summary>
        /// The document's database.
        /// </summary>
        public CadDatabaseCookie Database { get; }

        /// <summary>
        /// The document's selection manager.
        /// </summary>
        public SelectionSetManagerCookie SelectionSetManager { get; } = new();

        /// <summary>
        /// How many locks are held on the document.
        /// </summary>
        public int LockCount => _lockCount;

        public void Lock(DocLockMode lockMode, string? globalCommandName, bool promptIfFails)
        {
            Interlocked.Increment(ref _lockCount);
        }

        public void Unlock()
        {
            if (Interlocked.Decrement(ref _lockCount) < 0)
            {
                Interlocked.Increment(ref _lockCount);
                throw new InvalidOperationException("The document is not locked.");
            }
        }

        public override string ToString() => Name;

        private int _lockCount;

        /// <summary>
        /// The title the document's window shows; the file name at first.
        /// </summary>
        public string DocTitle
        {
            get => _docTitle ?? System.IO.Path.GetFileName(Name);
            set => _docTitle = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string? _docTitle;

        /// <summary>
        /// Brings the document to the front: it becomes the active document of the manager that opened it.
        /// </summary>
        public void Activate() => Activator?.Invoke(this);

        /// <summary>
        /// What activates the document in the manager that opened it.
        /// </summary>
        internal Action<CadDocumentCookie>? Activator { get; set; }

        /// <summary>The document's input point manager.</summary>
        public InputPointManagerCookie InputPointManager { get; } = new();

        /// <summary>
        /// Shows the document's pending graphics; the stand-in counts the flushes.
        /// </summary>
        public void FlushGraphics() => FlushGraphicsCount++;

        /// <summary>How many times the document's graphics were flushed.</summary>
        public int FlushGraphicsCount { get; private set; }
    }
}
