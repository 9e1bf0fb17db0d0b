using Eldeza.DescriptionRouters;

namespace Eldeza.DataCacheControllers;

/// <summary>
/// Контроллер кэша данных: строит данные кэша из описания, которое выбрал маршрутизатор.
/// </summary>
public interface IConcurrentCacheController<TDescription, out TData>
    where TData : class
{
    /// <summary>
    /// Приоритет подписки контроллера на маршрутизатор; контроллер, который его не задаёт, имеет обычный приоритет.
    /// </summary>
    SubscriberPriority Priority => SubscriberPriority.NormalPriority;

    /// <summary>
    /// Строит данные кэша из выбранного описания.
    /// </summary>
    TData CreateData(TDescription data);
}
