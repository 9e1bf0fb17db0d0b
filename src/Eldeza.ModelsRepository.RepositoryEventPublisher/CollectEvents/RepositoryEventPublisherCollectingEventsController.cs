/*
 * Gives the owner of a collecting decorator two actions on its buffer: flush it to the layer under
 * the decorator, or discard it. The base class gets the same decorator and stack.
 */
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher.CollectEvents;

/// <summary>
/// Держит копящий декоратор в стеке до освобождения; накопленное публикуется слою под ним.
/// </summary>
internal sealed class RepositoryEventPublisherCollectingEventsController : RepositoryEventPublisherDecoratorDisposer, IRepositoryEventPublisherCollectingEventsController
{
    /// <summary>
    /// The decorator whose buffer is flushed or dropped; the base class gets this same instance.
    /// </summary>
    private readonly IRepositoryEventPublisherDecoratorCollectingEvents _decorator;
    /// <summary>
    /// Used only to find the layer under the decorator when flushing.
    /// </summary>
    private readonly IRepositoryEventPublisherDecoratorsController _decoratorsController;

    public RepositoryEventPublisherCollectingEventsController(IRepositoryEventPublisherDecoratorCollectingEvents decorator, IRepositoryEventPublisherDecoratorsController decoratorsController)
        : base(decorator, decoratorsController)
    {
        _decorator = decorator;
        _decoratorsController = decoratorsController;
    }

    public void PublishCollectedEvents()
    {
        // Events go to the layer under this decorator, not to TopPublisher. They therefore skip
        // this decorator and any layer pushed above it, and cannot land back in this decorator's
        // own buffer.
        _decorator.PublishCollectedEvents(new NestedRepositoryEventPublisher(_decoratorsController.GetNestedPublisher(_decorator)));
    }

    public void DropCollectedEvents()
    {
        // The buffered events are dropped without reaching any layer.
        _decorator.DropCollectedEvents();
    }
}
