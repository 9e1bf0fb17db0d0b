using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.DescriptionRouters;

/// <summary>
/// Подписчик маршрутизатора описаний репозитория: при построении конвейера проекта описывает,
/// какие описания ему нужны и что с ними делать.
/// </summary>
public interface IConcurrentRepositoryDescriptionRouterSubscriber
{
    /// <summary>
    /// Приоритет подписчика; подписчик, который его не задаёт, имеет обычный приоритет.
    /// </summary>
    SubscriberPriority Priority => SubscriberPriority.NormalPriority;

    /// <summary>
    /// Подключает подписчика к корневому маршрутизатору <paramref name="router"/>.
    /// </summary>
    void Subscribe(IRepositoryDescriptionRouterWithNoneData router);
}
