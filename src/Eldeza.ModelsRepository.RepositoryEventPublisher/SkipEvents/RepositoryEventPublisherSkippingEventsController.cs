/*
 * Adds no members of its own: it only hands a decorator that skips events, and the stack, to the
 * base disposer.
 */
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher.SkipEvents;

/// <summary>
/// Держит пропускающий декоратор в стеке до освобождения.
/// </summary>
internal sealed class RepositoryEventPublisherSkippingEventsController : RepositoryEventPublisherDecoratorDisposer, IRepositoryEventPublisherSkippingEventsController
{
    /// <summary>
    /// The decorator and the stack are passed to the base class unchanged.
    /// </summary>
    public RepositoryEventPublisherSkippingEventsController(IRepositoryEventPublisherDecoratorSkippingEvents decorator, IRepositoryEventPublisherDecoratorsController decoratorsController)
        : base(decorator, decoratorsController)
    {
    }
}
