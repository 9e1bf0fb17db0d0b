/*
 * Lets a component register its handlers on the event router it is given.
 */
namespace Eldeza.ModelsRepository.Events
{
    public interface IConcurrentEventRouterSubscriber
    {
        void Subscribe(IConcurrentEventRouter eventRouter);
    }
}
