/*
 * Before a project closes, asks every command suppressor to stop its commands and then checks that
 * all of them report each command suppressed. Up to five such rounds are made, and the method
 * returns success at the first round where all suppressors agree, or fails after the last one.
 */
using System.Collections.Immutable;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Project
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ProjectClosingPreparer : IProjectClosingPreparer
    {
        private const int AttemptsToCancelCommands = 5;
        private readonly IReadOnlyList<IProjectRelatedDocumentLockingCommandsSuppressor> _commandsSuppressors;

        public ProjectClosingPreparer(IReadOnlyList<IProjectRelatedDocumentLockingCommandsSuppressor> commandsSuppressors)
        {
            Guard.ThrowIf.Argument.IsNull(commandsSuppressors);

            _commandsSuppressors = commandsSuppressors;
        }

        public async Task<ProjectManipulationResult> TryPrepareProjectForClosingAsync()
        {
            // One round suppresses everything and then checks; a round that finds any remaining
            // command leads to another round.
            for (int i = 0; i < AttemptsToCancelCommands; i++)
            {
                if (await TrySuppressCommandsPreventingClosingAsync().ConfigureAwait(false))
                {
                    return ProjectManipulationResult.Success();
                }
            }

            return ProjectManipulationResult.Fail(Resources.Strings.CannotCancelProjectRelatedCommand);
        }

        private async Task<bool> TrySuppressCommandsPreventingClosingAsync()
        {
            foreach (IProjectRelatedDocumentLockingCommandsSuppressor suppressor in _commandsSuppressors)
            {
                // Suppressors are called one after another, each awaited before the next starts.
                await suppressor.TrySuppressCommandsAsync().ConfigureAwait(false);
            }

            // Yields so that queued continuations can run before the state is checked.
            await Task.Yield();
            return AreCommandsSuppressed();
        }

        private bool AreCommandsSuppressed()
        {
            // An empty suppressor list makes All return true, so closing succeeds in the first
            // round.
            return _commandsSuppressors.All(s => s.IsEachCommandSuppressed());
        }
    }
}
