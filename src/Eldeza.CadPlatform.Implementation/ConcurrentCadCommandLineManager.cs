/*
 * Serializes use of one CAD command-line manager. Sending a string and interrupting a database
 * both take the same async lock, so a send and an interrupt never overlap on the wrapped manager.
 * CanSendStringToExecute takes no lock, so its answer can change before a following send acquires
 * the lock.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.AsyncEx;

#pragma warning disable CA1063

namespace Eldeza.CadPlatform.Implementation;

public sealed class ConcurrentCadCommandLineManager : IConcurrentCadCommandLineManager

{
    private readonly ICadCommandLineManager _commandLineManager;
    private readonly AsyncLock _syncRoot = new();

    public ConcurrentCadCommandLineManager(ICadCommandLineManager commandLineManager)
    {
        Guard.ThrowIf.Argument.IsNull(commandLineManager, nameof(commandLineManager));
        _commandLineManager = commandLineManager;
    }

    public bool TrySendStringToExecute(
        string @string,
        bool activate = true,
        bool wrapUpInactiveDoc = false,
        bool echoString = true)
    {
        Guard.ThrowIf.Argument.IsNull(@string, nameof(@string));
        // The blocking form of the lock is used here. A synchronous caller waits on the same lock
        // that TryInterruptAsync holds across its await.
        using (_syncRoot.Lock())
        {
            return _commandLineManager.TrySendStringToExecute(@string, activate, wrapUpInactiveDoc, echoString);
        }
    }

    public bool CanSendStringToExecute()
    {
        return _commandLineManager.CanSendStringToExecute();
    }

    public async Task TryInterruptAsync(CadDatabaseId databaseId)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));
        using (await _syncRoot.LockAsync().ConfigureAwait(false))
        {
            await _commandLineManager.TryInterruptAsync(databaseId).ConfigureAwait(false);
        }
    }
}
