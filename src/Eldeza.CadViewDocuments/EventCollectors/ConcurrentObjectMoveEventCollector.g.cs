using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.Editor.Basic.Events.Moving;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.EventCollectors
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentObjectMoveEventCollector : ConcurrentEventCollectorBase<MoveSpaceObjectEventArgs, MoveSpaceObjectCommand>
    {
        public ConcurrentObjectMoveEventCollector(IConcurrentRepositoryCommandsClient commandsClient) : base(commandsClient)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient);
        }

        protected override MoveSpaceObjectCommand CreateCommand(ReadOnlyList<EventMessage<MoveSpaceObjectEventArgs>> messages)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(messages.IsValid);
            return new MoveSpaceObjectCommand(messages.ToConstantList(m => m.EventArgs));
        }
    }
}
