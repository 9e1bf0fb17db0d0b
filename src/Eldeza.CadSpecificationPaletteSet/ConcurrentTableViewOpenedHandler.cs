/*
 * Handles table-view-opened events by passing the table view id from each message, in pack order,
 * to the table view manager's ShowTableViewFor. The pack is enumerated through ToReadOnly, and the
 * handler returns a completed task once every message is processed.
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
internal sealed class ConcurrentTableViewOpenedHandler
    : IConcurrentEventSubscriber<object, TableViewOpenedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentTableViewManager _tableViewManager;

    public ConcurrentTableViewOpenedHandler(IConcurrentTableViewManager tableViewManager)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewManager, nameof(tableViewManager));

        _tableViewManager = tableViewManager;
    }

    public Task OnRaise(EventPack<TableViewOpenedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        foreach (EventMessage<TableViewOpenedEventArgs> message in pack.ToReadOnly())
        {
            // No message is filtered here, so each message in the pack leads to exactly one
            // ShowTableViewFor call.
            _tableViewManager.ShowTableViewFor(message.EventArgs.TableViewId);
        }

        return Task.CompletedTask;
    }
}
