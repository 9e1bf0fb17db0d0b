namespace Eldeza.DescriptionRouters.DescriptionRouters;

/// <summary>
/// Поставщик маршрутизатора <typeparamref name="TDescriptionRouter"/>, построенного от корневого
/// маршрутизатора репозитория.
/// </summary>
public interface IRouterProvider<out TDescriptionRouter> : IRouterProvider
{
    /// <summary>
    /// Строит маршрутизатор от корневого маршрутизатора <paramref name="router"/>.
    /// </summary>
    TDescriptionRouter Provide(IRepositoryDescriptionRouterWithNoneData router);
}
