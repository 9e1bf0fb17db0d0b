/*
 * Serves as the entry point for publishing repository events and for temporarily changing how they
 * are delivered. Each publish call is sent to whatever publisher is on top of the decorator stack
 * at that moment, so pushing a decorator changes delivery for every later call. CollectEvents and
 * SkipEvents each push a new decorator built by their factory. Each then returns a controller
 * built from that decorator and the decorators controller.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
using Eldeza.ModelsRepository.RepositoryEventPublisher.CollectEvents;
using Eldeza.ModelsRepository.RepositoryEventPublisher.SkipEvents;
using Guard;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class RepositoryEventPublisherProxy :
    IRepositoryEventPublisher,
    IRepositoryEventPublisherController
{
    private readonly IRepositoryEventPublisherDecoratorsController _decoratorsController;
    private readonly IFactory<IRepositoryEventPublisherDecoratorCollectingEvents> _collectingEventsDecoratorFactory;
    private readonly IFactory<IRepositoryEventPublisherDecoratorSkippingEvents> _skippingEventsDecoratorFactory;

    public RepositoryEventPublisherProxy(
        IRepositoryEventPublisherDecoratorsController decoratorsController,
        IFactory<IRepositoryEventPublisherDecoratorCollectingEvents> collectingEventsDecoratorFactory,
        IFactory<IRepositoryEventPublisherDecoratorSkippingEvents> skippingEventsDecoratorFactory)
    {
        ThrowIf.Argument.IsNull(skippingEventsDecoratorFactory, nameof(skippingEventsDecoratorFactory));
        ThrowIf.Argument.IsNull(collectingEventsDecoratorFactory, nameof(collectingEventsDecoratorFactory));
        ThrowIf.Argument.IsNull(decoratorsController, nameof(decoratorsController));
        _decoratorsController = decoratorsController;
        _collectingEventsDecoratorFactory = collectingEventsDecoratorFactory;
        _skippingEventsDecoratorFactory = skippingEventsDecoratorFactory;
    }

    public void PublishChanges(ReadOnlyList<ChangeDescription> changeDescriptions)
    {
        ThrowIf.Argument.IsStructNotInitialized(changeDescriptions.IsValid, nameof(changeDescriptions));
        // TopPublisher is read afresh on each call rather than cached, so a decorator pushed or
        // removed between calls takes effect on the very next publish.
        _decoratorsController.TopPublisher.PublishChanges(changeDescriptions);
    }

    public void PublishVCSChanged()
    {
        _decoratorsController.TopPublisher.PublishVCSChanged();
    }

    public void PublishLocalChangesListChanged()
    {
        _decoratorsController.TopPublisher.PublishLocalChangesListChanged();
    }

    public IRepositoryEventPublisherCollectingEventsController CollectEvents()
    {
        // Each call pushes another layer, so calls nest: SkipEvents followed by CollectEvents
        // leaves the collecting decorator on top, with the skipping one directly beneath it.
        return new RepositoryEventPublisherCollectingEventsController(_decoratorsController.PushDecoratorToTop(_collectingEventsDecoratorFactory), _decoratorsController);
    }

    public IRepositoryEventPublisherSkippingEventsController SkipEvents()
    {
        // The controller receives the decorators controller along with the decorator, the same
        // pair RepositoryEventPublisherDecoratorDisposer takes in order to remove a decorator.
        return new RepositoryEventPublisherSkippingEventsController(_decoratorsController.PushDecoratorToTop(_skippingEventsDecoratorFactory), _decoratorsController);
    }
}
