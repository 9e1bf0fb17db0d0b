/*
 * Counts the connections it creates so that disposal can wait until every one is closed.
 * NewConnection rejects calls once disposal has begun and gives each RepositoryConnection
 * CleaningAction as its cleanup callback. CleaningAction uncounts a connection and, during
 * disposal, sets the event when nothing is active or being created. FreeManagedResources raises
 * the disposing flag first, then waits on both counters.
 */
using Eldeza.Container;
using Eldeza.ModelsRepository.DataProvider.ConnectionSpecifiers;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.Connection;
using Prisarix.Scaffolding;
using System;
using System.Threading;

namespace Eldeza.ModelsRepository.Implementation;

internal sealed class ConcurrentRepositoryConnectionsManager : ConcurrentDisposable
{
    private readonly ManualResetEventSlim _allConnectionsClosed = new ManualResetEventSlim(false);
    private readonly Action<RepositoryConnection> _cleanupAction;
    private readonly ILifetime _repositoryLifetime;
    private int _activeConnections;
    private int _connectionsBeingCreated;
    private volatile bool _isDisposing;

    public ConcurrentRepositoryConnectionsManager(ILifetime repositoryLifetime)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryLifetime);
        _repositoryLifetime = repositoryLifetime;
        _cleanupAction = CleaningAction;
    }

    public IRepositoryConnection NewConnection(ConnectionSpecifier connectionSpecifier, IRepositoryDataProvider dataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(dataProvider);
        // The creation is counted before the flag is checked. A disposal that starts after the
        // check therefore still sees it in progress and waits for it, instead of finishing while a
        // connection is being made.
        Interlocked.Increment(ref _connectionsBeingCreated);
        try
        {
            if (_isDisposing)
            {
                throw new ObjectDisposedException(nameof(ConcurrentRepositoryConnectionsManager));
            }
            var connection = new RepositoryConnection(_repositoryLifetime, dataProvider, connectionSpecifier, _cleanupAction);
            Interlocked.Increment(ref _activeConnections);
            return connection;
        }
        finally
        {
            Interlocked.Decrement(ref _connectionsBeingCreated);
        }
    }

    private void CleaningAction(IRepositoryConnection connection)
    {
        int activeConnections = Interlocked.Decrement(ref _activeConnections);
        if (_isDisposing && activeConnections == 0 && Interlocked.CompareExchange(ref _connectionsBeingCreated, 0, 0) == 0)
        {
            _allConnectionsClosed.Set();
        }
    }

    protected override void FreeManagedResources()
    {
        _isDisposing = true;
        try
        {
            // The 200 ms timeout makes each pass re-read both counters. The loop still ends when
            // no Set arrives, for example when the last connection closed before the disposing
            // flag was seen.
            while (Interlocked.CompareExchange(ref _activeConnections, 0, 0) > 0 || Interlocked.CompareExchange(ref _connectionsBeingCreated, 0, 0) > 0)
            {
                _allConnectionsClosed.Wait(TimeSpan.FromMilliseconds(200));
            }
        }
        finally
        {
            _allConnectionsClosed.Dispose();
        }
    }
}
