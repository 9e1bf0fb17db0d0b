/*
 * Supplies a new random Guid per call; the client uses these as keys for pending commands, so a
 * duplicate makes ExecuteCommandAsync throw.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.RepositoryCommands.Client.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentRepositoryCommandsGuidGenerator : IConcurrentRepositoryCommandsGuidGenerator
    {
        public Guid GenerateCommandId()
        {
            return Guid.NewGuid();
        }
    }
}
