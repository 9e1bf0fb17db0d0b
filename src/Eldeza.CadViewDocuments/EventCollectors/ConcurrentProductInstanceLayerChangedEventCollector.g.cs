using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.Editor.Basic.Events.Layers;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.EventCollectors
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProductInstanceLayerChangedEventCollector : ConcurrentEventCollectorBase<ProductInstanceLayerChangedEventArgs, SetProductInstancesLayerCommand>
    {
        public ConcurrentProductInstanceLayerChangedEventCollector(IConcurrentRepositoryCommandsClient commandsClient) : base(commandsClient)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient);
        }

        protected override SetProductInstancesLayerCommand CreateCommand(ReadOnlyList<EventMessage<ProductInstanceLayerChangedEventArgs>> messages)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(messages.IsValid);
            return new SetProductInstancesLayerCommand(messages.ToConstantList(m => m.EventArgs));
        }
    }
}
