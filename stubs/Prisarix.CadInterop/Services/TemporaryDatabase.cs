// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a drawing database read from a file.
using System;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// A database the document manager read from a drawing file, open until disposed.
    /// </summary>
    public sealed class TemporaryDatabase : IDisposable
    {
        private readonly CadDatabaseCookie _database;
        private bool _disposed;

        internal TemporaryDatabase(CadDatabaseCookie database)
        {
            _database = database;
        }

        public CadDatabaseCookie Get()
        {
            ObjectDisposedException.ThrowIf(_disposed, this);
            return _database;
        }

        public void Dispose() => _disposed = true;
    }
}
