/*
 * Narrows the executing commands to those named in the project-related command list. The result is
 * exposed either as database ids or as a yes/no answer. Both public methods rerun the filter, so
 * each call reads the executing commands as they are at that moment.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentExecutingProjectRelatedLockingCommandsProvider :
    IConcurrentExecutingProjectRelatedLockingCommandsProvider {
    private readonly IConcurrentExecutingDocumentLockingCommandsProvider _concurrentExecutingCommandsProvider;

    private readonly IConcurrentProjectRelatedCommandNamesProvider _commandNamesProvider;

    public ConcurrentExecutingProjectRelatedLockingCommandsProvider(
        IConcurrentExecutingDocumentLockingCommandsProvider concurrentExecutingCommandsProvider,
        IConcurrentProjectRelatedCommandNamesProvider commandNamesProvider) {
        Guard.ThrowIf.Argument.IsNull(commandNamesProvider);
        Guard.ThrowIf.Argument.IsNull(concurrentExecutingCommandsProvider);
        _concurrentExecutingCommandsProvider = concurrentExecutingCommandsProvider;
        _commandNamesProvider = commandNamesProvider;
    }

    /// <inheritdoc />
    public IEnumerable<CadDatabaseId> GetDocumentsDatabasesIdsWithExecutingCommand() {
        // Ids are not de-duplicated: two listed commands running on one database yield that
        // database's id twice.
        return GetProjectRelatedCommandsWithDocument().Select(c => c.DocumentDatabaseId);
    }

    /// <inheritdoc />
    public bool IsAnyCommandRunning() {
        return GetProjectRelatedCommandsWithDocument().Any();
    }

    /// <summary>
    /// This is an iterator. The project-related list is fetched, and the executing commands read,
    /// only when enumeration starts, and again on every new enumeration.
    /// </summary>
    private IEnumerable<ExecutingCommand> GetProjectRelatedCommandsWithDocument() {
        var projectRelatedCommands = _commandNamesProvider.GetProjectRelatedCommands();
        foreach (var command in _concurrentExecutingCommandsProvider.GetExecutingCommandsWithRelatedDocument()) {
            // A single leading underscore is dropped before the lookup. For example, "_SAVE" is
            // checked as "SAVE", while "__SAVE" is checked as "_SAVE".
            var commandName = command.Name.StartsWith('_') ? command.Name[1..] : command.Name;
            if (projectRelatedCommands.Contains(commandName)) {
                yield return command;
            }
        }
    }
}
