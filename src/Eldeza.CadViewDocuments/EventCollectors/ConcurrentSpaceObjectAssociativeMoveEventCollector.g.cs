using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.Editor.Basic.Events.Moving;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.EventCollectors
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSpaceObjectAssociativeMoveEventCollector : ConcurrentEventCollectorBase<AssociativeMoveSpaceObjectEventArgs, AssociativeMoveSpaceObjectCommand>
    {
        public ConcurrentSpaceObjectAssociativeMoveEventCollector(IConcurrentRepositoryCommandsClient commandsClient) : base(commandsClient)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient);
        }

        protected override AssociativeMoveSpaceObjectCommand CreateCommand(ReadOnlyList<EventMessage<AssociativeMoveSpaceObjectEventArgs>> messages)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(messages.IsValid);
            return new AssociativeMoveSpaceObjectCommand(messages.ToConstantList(m => m.EventArgs.TransformedObjects));
        }
    }
}
