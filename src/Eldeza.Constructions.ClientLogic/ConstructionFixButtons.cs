/*
 * Builds the resolve button for a fix request. Pressing it publishes a
 * ConstructionFixRequestedEventArgs carrying the product and fix.
 */
using Eldeza.EventBroker;
using Eldeza.Notification;
using Prisarix.Scaffolding;

namespace Eldeza.Constructions.ClientLogic;

static class ConstructionFixButtons
{
    public static NotificationMessageResolveAction Create(ConstructionFixRequest request, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        // RemapInstances and RebindObjects share the generic Fix label, and AddRootConstruction
        // has its own. Any other fix value throws when the button is created, not when it is
        // pressed.
        return request.Fix switch
        {
            ConstructionFix.RemapInstances or ConstructionFix.RebindObjects => new NotificationMessageResolveAction(
                () => RequestFix(request, eventPublisher),
                Resources.Strings.FixButton,
                Resources.Images.Fix),
            ConstructionFix.AddRootConstruction => new NotificationMessageResolveAction(
                () => RequestFix(request, eventPublisher),
                Resources.Strings.AddRootConstructionButton,
                Resources.Images.Fix),
            _ => throw new ArgumentOutOfRangeException(nameof(request), request.Fix, null)
        };
    }

    /// <summary>
    /// Runs only when the button's action is invoked, using the captured request and publisher.
    /// </summary>
    private static void RequestFix(ConstructionFixRequest request, IConcurrentEventPublisher eventPublisher) =>
        eventPublisher.Publish(typeof(object), new ConstructionFixRequestedEventArgs(request.ProductId, request.Fix));
}
