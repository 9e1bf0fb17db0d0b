// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the cookie that keeps a database's undo recording off.
using System;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Undo recording of the database stays off until the cookie is disposed.
    /// </summary>
    public sealed class UndoRecordingCookie : IDisposable
    {
        private readonly Database.CadDatabase _database;
        private bool _disposed;

        internal UndoRecordingCookie(Database.CadDatabase database)
        {
            _database = database;
            _database.UndoRecordingOffCount++;
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            _database.UndoRecordingOffCount--;
        }
    }
}
