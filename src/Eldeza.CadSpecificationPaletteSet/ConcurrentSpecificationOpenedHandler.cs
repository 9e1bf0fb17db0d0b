/*
 * Handles specification-opened events by asking the specification manager to show the
 * specification for the view id carried by each message, in pack order. The pack is enumerated
 * through ToReadOnly, and the handler finishes synchronously with a completed task.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Specification;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Threading.Tasks;

namespace Eldeza.CadSpecificationPaletteSet;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSpecificationOpenedHandler
    : IConcurrentEventSubscriber<object, SpecificationOpenedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentSpecificationManager _specificationManager;

    public ConcurrentSpecificationOpenedHandler(IConcurrentSpecificationManager specificationManager)
    {
        Guard.ThrowIf.Argument.IsNull(specificationManager, nameof(specificationManager));

        _specificationManager = specificationManager;
    }

    public Task OnRaise(EventPack<SpecificationOpenedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        foreach (EventMessage<SpecificationOpenedEventArgs> message in pack.ToReadOnly())
        {
            // Unlike the click handler, no message is filtered by view data type, so each message
            // leads to one ShowSpecificationFor call.
            _specificationManager.ShowSpecificationFor(message.EventArgs.SpecificationViewId);
        }

        return Task.CompletedTask;
    }
}
