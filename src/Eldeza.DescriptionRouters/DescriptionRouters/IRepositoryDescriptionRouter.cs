namespace Eldeza.DescriptionRouters.DescriptionRouters;

using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Маршрутизатор данных <typeparamref name="TData"/> уровня репозитория.
/// </summary>
public interface IRepositoryDescriptionRouter<TData>
{
    /// <summary>
    /// Добавляет к данным собранные по репозиторию описания изделий.
    /// </summary>
    IRepositoryDescriptionRouter<(IReadOnlyCollection<TAdditionalData> additionalData, TData data)> With<TAdditionalData>(
        Func<IRepositoryContentSelector, IProductContentSelector<TAdditionalData>> selector);

    /// <summary>
    /// Переходит к каждому изделию с описанием <typeparamref name="TProductData"/>.
    /// </summary>
    IProductDescriptionRouter<(TData, TProductData)> ForProducts<TProductData>()
        where TProductData : class, IProductDescription;

    /// <summary>
    /// Преобразует данные (с хранением результата).
    /// </summary>
    IRepositoryDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <summary>
    /// Преобразует данные без хранения результата (для дешёвых преобразований).
    /// </summary>
    IRepositoryDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <summary>
    /// Пропускает дальше только данные, удовлетворяющие условию.
    /// </summary>
    IRepositoryDescriptionRouter<TData> Where(Func<TData, bool> predicate);

    /// <summary>
    /// Пропускает дальше только данные, удовлетворяющие дешёвому условию.
    /// </summary>
    IRepositoryDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate);

    /// <summary>
    /// Выполняет действие при каждом изменении данных.
    /// </summary>
    void Do(Action<TData> action);

    /// <summary>
    /// Выполняет действие, когда данные перестают удовлетворять условиям маршрута.
    /// </summary>
    void OnDataStopSatisfying(Action action);
}
