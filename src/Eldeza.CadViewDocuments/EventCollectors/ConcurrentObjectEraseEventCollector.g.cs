using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.EventCollectors
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentObjectEraseEventCollector : ConcurrentEventCollectorBase<EraseEventArgs, EraseObjectsCommand>
    {
        public ConcurrentObjectEraseEventCollector(IConcurrentRepositoryCommandsClient commandsClient) : base(commandsClient)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient);
        }

        protected override EraseObjectsCommand CreateCommand(ReadOnlyList<EventMessage<EraseEventArgs>> messages)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(messages.IsValid);
            return new EraseObjectsCommand(messages.ToConstantList(m => m.EventArgs));
        }
    }
}
