using Eldeza.Container;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

/// <summary>
/// Стек декораторов над корневым публикатором.
/// </summary>
internal interface IRepositoryEventPublisherDecoratorsController : IRepositoryEventPublishersProvider
{
    /// <summary>
    /// Верхний слой стека, которому отдаётся каждая публикация.
    /// </summary>
    IRepositoryEventPublisherInternal TopPublisher { get; }

    /// <summary>
    /// Создаёт декоратор и кладёт его на вершину стека.
    /// </summary>
    TDecorator PushDecoratorToTop<TDecorator>(IFactory<TDecorator> decoratorFactory) where TDecorator : IRepositoryEventPublisherDecorator;

    /// <summary>
    /// Убирает декоратор из стека.
    /// </summary>
    void RemoveDecorator(IRepositoryEventPublisherDecorator decorator);
}
