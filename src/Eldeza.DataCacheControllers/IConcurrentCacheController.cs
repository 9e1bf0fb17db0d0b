using Eldeza.DescriptionRouters;

namespace Eldeza.DataCacheControllers;

/// <summary>
/// Общая часть контроллеров кэша данных: приоритет подписки на маршрутизатор и построение данных кэша из выбранного описания.
/// </summary>
public interface IConcurrentCacheController<TDescription, out TData>
    where TData : class
{
    /// <summary>
    /// Приоритет, с которым обёртка контроллера подписывается на маршрутизатор; контроллер, который его не задаёт, имеет обычный приоритет.
    /// </summary>
    SubscriberPriority Priority => SubscriberPriority.NormalPriority;

    /// <summary>
    /// Строит данные кэша из выбранного описания.
    /// </summary>
    TData CreateData(TDescription data);
}
