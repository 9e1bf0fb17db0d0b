/*
 * Interrupts the commands running against project-related documents and reports whether any of
 * them are still running. TrySuppressCommandsAsync gets from the provider the database ids of
 * documents that have an executing command and requests an interruption for each one in turn.
 * IsEachCommandSuppressed asks the same provider again.
 */
using System;
using System.Threading.Tasks;
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Project;
using Guard;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ProjectRelatedLockingCommandsSuppressor : IProjectRelatedDocumentLockingCommandsSuppressor
{
    private readonly IConcurrentCadCommandLineManager _concurrentCadCommandLineManager;
    private readonly IConcurrentExecutingProjectRelatedLockingCommandsProvider _commandsProvider;

    public ProjectRelatedLockingCommandsSuppressor(
        IConcurrentCadCommandLineManager concurrentCadCommandLineManager,
        IConcurrentExecutingProjectRelatedLockingCommandsProvider commandsProvider)
    {
        ThrowIf.Argument.IsNull(commandsProvider);
        ThrowIf.Argument.IsNull(concurrentCadCommandLineManager);
        _concurrentCadCommandLineManager = concurrentCadCommandLineManager;
        _commandsProvider = commandsProvider;
    }

    public async Task TrySuppressCommandsAsync()
    {
        var databasesIds = _commandsProvider.GetDocumentsDatabasesIdsWithExecutingCommand();

        foreach (var databaseId in databasesIds)
        {
            // Each interruption is awaited before the next starts, so the attempts run one after
            // another; a failing attempt ends the loop with the remaining ids untried.
            await _concurrentCadCommandLineManager
                .TryInterruptAsync(databaseId)
                .ContinueOnCadThread();
        }
    }

    public bool IsEachCommandSuppressed()
    {
        // Queries the provider directly, so the answer does not depend on whether
        // TrySuppressCommandsAsync ran or succeeded.
        return !_commandsProvider.IsAnyCommandRunning();
    }
}
