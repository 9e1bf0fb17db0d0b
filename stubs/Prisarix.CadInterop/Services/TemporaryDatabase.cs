// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a drawing database read from a file.
using System;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// A database the document manager read from a drawing file, held until disposed: a database read with
    /// no document open on it is freed then, unless another reader holds it or it is a saved file's content.
    /// </summary>
    public sealed class TemporaryDatabase : IDisposable
    {
        private readonly CadDatabaseCookie _database;
        private readonly Action _letGo;
        private bool _disposed;

        internal TemporaryDatabase(CadDatabaseCookie database, Action letGo)
        {
            _database = database;
            _letGo = letGo;
        }

        public CadDatabaseCookie Get()
        {
            ObjectDisposedException.ThrowIf(_disposed, this);
            return _database;
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                _letGo();
            }
        }
    }
}
