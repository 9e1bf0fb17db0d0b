namespace Eldeza.DescriptionRouters.DescriptionRouters;

/// <summary>
/// Поставщик заранее подготовленного маршрутизатора (общий тип всех поставщиков, по которому
/// контейнер собирает их список).
/// </summary>
public interface IRouterProvider;
