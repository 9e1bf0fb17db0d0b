/*
 * Ties a pushed decorator to a disposable object: freeing its managed resources asks the
 * controller to remove that decorator from the stack, wherever it sits, so events flow past it
 * again. Subclasses supply the decorator and the controller through the constructor.
 */
using Guard;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

internal abstract class RepositoryEventPublisherDecoratorDisposer : Disposable
{
    private readonly IRepositoryEventPublisherDecorator _decorator;
    private readonly IRepositoryEventPublisherDecoratorsController _decoratorsController;

    protected RepositoryEventPublisherDecoratorDisposer(IRepositoryEventPublisherDecorator decorator, IRepositoryEventPublisherDecoratorsController decoratorsController)
    {
        ThrowIf.Argument.IsNull(decorator, nameof(decorator));
        ThrowIf.Argument.IsNull(decoratorsController, nameof(decoratorsController));
        _decorator = decorator;
        _decoratorsController = decoratorsController;
    }

    protected override void FreeManagedResources() {
        _decoratorsController.RemoveDecorator(_decorator);
    }
}
