/*
 * Second routing step: chooses the kind of object whose events are subscribed to.
 */
namespace Eldeza.ModelsRepository.Events
{
    public interface IEventRouterStrategy
    {
        IProductEventRouter ForProducts();
        IInstanceEventRouter ForInstances();
        IViewEventRouter ForViews();
        IFamilyEventRouter ForFamilies();
    }
}
