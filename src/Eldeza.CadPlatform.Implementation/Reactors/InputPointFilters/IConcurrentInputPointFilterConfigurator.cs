namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;

/// <summary>
/// Switches the gate that decides whether input point filters are called; Enabled reports its
/// current state.
/// </summary>
internal interface IConcurrentInputPointFilterConfigurator
{
    /// <summary> Включает фильтр вызовов филтров </summary>
    void EnableFilter();
    
    /// <summary> Отключает фильтр вызовов филтров </summary>
    void DisableFilter();

    /// <summary> Проверяет активность фильтра вызовов</summary>
    /// <returns>Включен ли фильтр вызовов</returns>
    bool Enabled();
}
