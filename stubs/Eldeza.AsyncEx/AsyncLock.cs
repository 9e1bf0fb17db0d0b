// Stand-in for the maker's copy of the AsyncEx library (Eldeza.AsyncEx): the lock the plug-in's
// services take, handed on to Nito.AsyncEx's AsyncLock.
using System;
using System.Threading.Tasks;

namespace Eldeza.AsyncEx
{
    /// <summary>
    /// Взаимоисключающая блокировка, которую можно взять и с ожиданием потока (Lock), и асинхронно
    /// (LockAsync); не реентерабельна. Освобождается удалением полученного ключа.
    /// </summary>
    public sealed class AsyncLock
    {
        private readonly Nito.AsyncEx.AsyncLock _lock = new();

        public IDisposable Lock() => _lock.Lock();

        public Task<IDisposable> LockAsync() => _lock.LockAsync().AsTask();
    }
}
