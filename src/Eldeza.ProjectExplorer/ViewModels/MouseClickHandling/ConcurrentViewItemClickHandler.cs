/*
 * Turns a click on a view tree item into an event. When the item carries view data, it publishes a
 * ViewItemClickEventArgs with the data's runtime type as the event key, so subscribers registered
 * for that type receive the click. Items without view data are ignored without any message.
 */
namespace Eldeza.ProjectExplorer.ViewModels.MouseClickHandling
{
    [global::Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScopeAttribute(typeof(global::Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
    public sealed class ConcurrentViewItemClickHandler : global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.IConcurrentViewItemClickHandler
    {
        private readonly global::Eldeza.EventBroker.IConcurrentEventPublisher _eventPublisher;
        public ConcurrentViewItemClickHandler (
            global::Eldeza.EventBroker.IConcurrentEventPublisher eventPublisher)
        {
            global::Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            this._eventPublisher = eventPublisher;
        }

        public void Execute (
            global::Eldeza.ProjectExplorer.ViewModels.TreeItems.ViewItem viewItem)
        {
            global::Guard.ThrowIf.Argument.IsNull(viewItem, nameof(viewItem));
            var viewData = viewItem.ViewData;
            if (viewData == null)
            {
                return;
            }

            // GetType gives the runtime type, so data of a derived type is published under the
            // derived type, not the declared one.
            this._eventPublisher.Publish(viewData.GetType(), new global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ViewItemClickEventArgs(viewItem));
        }
    }
}
