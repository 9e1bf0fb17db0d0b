/*
 * Keeps a thread-safe reference count of active commands per command name and database id. Update
 * receives a command name: a leading '#' marks the command as finishing and decrements its count,
 * while any other name increments it. A key is removed instead of being decremented to zero. The
 * keys present at any moment are what GetExecutingCommandsWithRelatedDocument reports.
 */
using System.Collections.Concurrent;
using Eldeza.CadPlatform.Reactors.DocumentReactors;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentExecutingLockingCommandsContainer : IConcurrentExecutingDocumentCommandsReactor,
    IConcurrentExecutingDocumentLockingCommandsProvider {
    /// <summary>
    /// Holds a count per name and database pair. A command started twice on the same database and
    /// finished once stays listed.
    /// </summary>
    private readonly ConcurrentDictionary<ExecutingCommand, int> _commands = new();

    /// <inheritdoc />
    public void Update(string commandName, CadDatabaseId databaseId) {
        Guard.ThrowIf.Argument.IsNull(databaseId);
        Guard.ThrowIf.Argument.IsNull(commandName);

        // Worked example: Update("SAVE", id) twice gives a count of 2. Update("#SAVE", id) drops
        // it to 1, and a second one removes the key. A "#SAVE" with no matching entry changes
        // nothing.
        bool isFinishingCommand = IsFinishingCommand(commandName, out var rawCommandName);
        var commandIdentifier = new ExecutingCommand(rawCommandName, databaseId);
        if (isFinishingCommand) {
            ForgetCommand(commandIdentifier);
        } else {
            RememberCommand(commandIdentifier);
        }
    }

    /// <inheritdoc />
    public IEnumerable<ExecutingCommand> GetExecutingCommandsWithRelatedDocument() {
        return _commands.Keys;
    }

    private void RememberCommand(ExecutingCommand executingCommand) {
        _commands.AddOrUpdate(executingCommand, 1, (_, count) => count + 1);
    }

    private void ForgetCommand(ExecutingCommand executingCommand) {
        bool repeat = true;
        // This is a compare-and-swap retry. TryUpdate and TryRemove succeed only if the stored
        // count still equals the one just read, so a concurrent change sets repeat to true and the
        // loop reads the count again. The loop exits once an update or removal succeeds or the key
        // is gone.
        while (repeat && _commands.TryGetValue(executingCommand, out int count)) {
            if (count > 1) {
                repeat = !_commands.TryUpdate(executingCommand, count - 1, count);
            } else {
                repeat = !_commands.TryRemove(new KeyValuePair<ExecutingCommand, int>(executingCommand, count));
            }
        }
    }

    private static bool IsFinishingCommand(string commandName, out string rawCommandName) {
        // The length check lets an empty name through as a starting command. A lone '#' becomes a
        // finishing command with an empty name.
        if ((commandName.Length > 0) && commandName[0].Equals('#')) {
            rawCommandName = commandName[1..];
            return true;
        }

        rawCommandName = commandName;
        return false;
    }
}
