/*
 * Exposes the data provider's undo, redo, rollback and cleanup through a value type that holds
 * only a write access and a read access. The commands go to the write access, while CanUndo and
 * CanRedo are read from the read access.
 */
using Eldeza.ModelsRepository.DataProviderAccess;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Connection
{
    public readonly struct AtomicUndoRedoConnection : IRepositoryRollbackAccess, IRepositoryCleanupAccess
    {
        private readonly IDataProviderWriteAccess _dataProviderWriteAccess;
        private readonly IDataProviderReadAccess _dataProviderReadAccess;

        public AtomicUndoRedoConnection(IDataProviderWriteAccess dataProviderWriteAccess, IDataProviderReadAccess dataProviderReadAccess)
        {
            // A default-constructed instance skips these checks and holds null references, so any
            // member call on it throws NullReferenceException.
            ThrowIf.Argument.IsNull(dataProviderWriteAccess, nameof(dataProviderWriteAccess));
            ThrowIf.Argument.IsNull(dataProviderReadAccess, nameof(dataProviderReadAccess));

            _dataProviderWriteAccess = dataProviderWriteAccess;
            _dataProviderReadAccess = dataProviderReadAccess;
        }

        public void Undo()
            => _dataProviderWriteAccess.Undo();

        public bool CanUndo => _dataProviderReadAccess.CanUndo;

        public void Redo()
            => _dataProviderWriteAccess.Redo();

        public bool CanRedo => _dataProviderReadAccess.CanRedo;

        public void Rollback()
            => _dataProviderWriteAccess.Rollback();

        public void Cleanup()
            => _dataProviderWriteAccess.Cleanup();

    }
}
