using System;
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.AsyncEx
{
    /// <summary>
    /// A mutual-exclusion lock that can be taken both by blocking (Lock) and by awaiting
    /// (LockAsync); it is not re-entrant. Disposing the returned key releases it.
    /// </summary>
    public sealed class AsyncLock
    {
        private readonly SemaphoreSlim _semaphore = new(1, 1);

        public IDisposable Lock()
        {
            _semaphore.Wait();
            return new Releaser(_semaphore);
        }

        public async Task<IDisposable> LockAsync()
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);
            return new Releaser(_semaphore);
        }

        private sealed class Releaser : IDisposable
        {
            private SemaphoreSlim? _semaphore;

            internal Releaser(SemaphoreSlim semaphore)
            {
                _semaphore = semaphore;
            }

            public void Dispose()
            {
                // Released once, however many times the key is disposed.
                Interlocked.Exchange(ref _semaphore, null)?.Release();
            }
        }
    }
}
