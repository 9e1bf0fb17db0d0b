namespace Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;

/// <summary>
/// Фасад семейства, выбранный маршрутизатором, с признаком того, что данные из него могут зависеть
/// от объектов, изменения которых маршрутизатор не отслеживает.
/// </summary>
public sealed class FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFacade>
{
    /// <summary>
    /// Создаёт пару из фасада и признака неотслеживаемых косвенных зависимостей.
    /// </summary>
    public FamilyFacadeWithPossibleUntrackedIndirectDependencies(TFacade facade, bool hasPossibleUntrackedIndirectDependencies)
    {
        Guard.ThrowIf.Argument.IsNull(facade, nameof(facade));
        Facade = facade;
        HasPossibleUntrackedIndirectDependencies = hasPossibleUntrackedIndirectDependencies;
    }

    /// <summary>
    /// Фасад семейства.
    /// </summary>
    public TFacade Facade { get; }

    /// <summary>
    /// Данные из фасада могут зависеть от объектов, изменения которых маршрутизатор не отслеживает.
    /// </summary>
    public bool HasPossibleUntrackedIndirectDependencies { get; }
}
