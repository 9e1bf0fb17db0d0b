using System;
using System.Threading;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Scope without the thread's synchronization context: continuations after await inside it are
/// not posted back to this thread (no message pumping for them), they go to the thread pool. The
/// context is restored on <see cref="Dispose"/>.
/// </summary>
internal struct NonPumpingScope : IDisposable
{
    private readonly SynchronizationContext? _previousContext;

    private NonPumpingScope(SynchronizationContext? previousContext)
    {
        _previousContext = previousContext;
    }

    /// <summary>
    /// Removes the current synchronization context until the scope is disposed.
    /// </summary>
    public static NonPumpingScope Enter()
    {
        var scope = new NonPumpingScope(SynchronizationContext.Current);
        SynchronizationContext.SetSynchronizationContext(null);
        return scope;
    }

    /// <summary>
    /// Restores the synchronization context the scope was entered with.
    /// </summary>
    public void Dispose()
    {
        SynchronizationContext.SetSynchronizationContext(_previousContext);
    }
}
