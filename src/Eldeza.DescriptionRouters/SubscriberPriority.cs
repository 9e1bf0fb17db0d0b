namespace Eldeza.DescriptionRouters;

/// <summary>
/// Приоритет подписчика маршрутизатора описаний: блоки подписчика с большим приоритетом
/// подключаются к конвейеру и пересчитываются раньше.
/// </summary>
public enum SubscriberPriority
{
    /// <summary>
    /// Низкий приоритет.
    /// </summary>
    LowPriority,

    /// <summary>
    /// Обычный приоритет.
    /// </summary>
    NormalPriority,

    /// <summary>
    /// Высокий приоритет.
    /// </summary>
    HighPriority,
}
