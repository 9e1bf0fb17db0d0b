/*
 * Declares a disposable connection lock that exposes a write sequence number.
 */
namespace Eldeza.ModelsRepository.Implementation.Connection;

internal interface IConnectionLock : IDisposable
{
    int SeqWriteNumber { get; }
}
