/*
 * A repository lock with separate read and write enter and exit methods, a pending-writer flag and
 * disposal.
 */
namespace Eldeza.ModelsRepository.DataProvider;

public interface IRepositoryReaderWriterLock: IDisposable
{
    void EnterReadLock();

    void ExitReadLock();

    void EnterWriteLock();

    void ExitWriteLock();

    bool HasPendingWriters { get; }

    int SeqWriteNumber { get; }
}
