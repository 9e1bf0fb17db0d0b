namespace Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;

/// <summary>
/// Фасад семейства, выбранный маршрутизатором, и признак того, что его данные могут зависеть от изменений,
/// которые маршрутизатор не отслеживает (тогда фасад перечитывается из репозитория).
/// </summary>
public readonly struct FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFacade>
{
    public FamilyFacadeWithPossibleUntrackedIndirectDependencies(TFacade facade, bool needToReevaluateFacade)
    {
        Guard.ThrowIf.Argument.IsNull(facade);
        Facade = facade;
        NeedToReevaluateFacade = needToReevaluateFacade;
    }

    /// <summary>
    /// Фасад семейства, каким его выбрал маршрутизатор.
    /// </summary>
    public TFacade Facade { get; }

    /// <summary>
    /// Нужно ли перечитать фасад из репозитория, прежде чем строить по нему данные.
    /// </summary>
    public bool NeedToReevaluateFacade { get; }
}
