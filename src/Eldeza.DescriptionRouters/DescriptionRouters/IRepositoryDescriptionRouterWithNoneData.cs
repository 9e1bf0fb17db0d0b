namespace Eldeza.DescriptionRouters.DescriptionRouters;

using Eldeza.Functional;

/// <summary>
/// Корневой маршрутизатор описаний репозитория, который отдаётся подписчикам.
/// </summary>
public interface IRepositoryDescriptionRouterWithNoneData : IRepositoryDescriptionRouter<None>
{
    /// <summary>
    /// Маршрутизатор, подготовленный поставщиком <typeparamref name="TRouterProvider"/>
    /// (один на проект).
    /// </summary>
    TDescriptionRouter From<TRouterProvider, TDescriptionRouter>()
        where TRouterProvider : IRouterProvider<TDescriptionRouter>;
}
