namespace Eldeza.DescriptionRouters.DescriptionRouters;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Маршрутизатор данных <typeparamref name="TData"/> одного вида.
/// </summary>
public interface IViewDescriptionRouter<TData>
{
    /// <summary>
    /// Переходит к каждому семейству вида с фасадом <typeparamref name="TFacade"/>.
    /// </summary>
    IFamilyDescriptionRouter<(TData data, TFacade facade)> ForFamilies<TFacade>()
        where TFacade : class, IFamilyFacadeBase;

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.Select"/>
    IViewDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.SelectLightweight"/>
    IViewDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <summary>
    /// Объединяет данные с фасадами семейств, идентификаторы которых выбраны из данных.
    /// </summary>
    IViewDescriptionRouter<TResult> WithFamilyFacades<TResult>(
        Func<TData, IReadOnlyCollection<FamilyId>> familyIds,
        Func<TData, IReadOnlyDictionary<FamilyId, IFamilyFacadeBase>, TResult> combine);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.Where"/>
    IViewDescriptionRouter<TData> Where(Func<TData, bool> predicate);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.WhereLightweight"/>
    IViewDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate);

    /// <summary>
    /// Пропускает дальше только виды, удовлетворяющие условию, которое пересчитывается по
    /// сигналу <paramref name="notifier"/>.
    /// </summary>
    IViewDescriptionRouter<TData> Where(Func<RepositoryObjectId, bool> predicate, IDescriptionNotifier<RepositoryObjectId> notifier);

    /// <summary>
    /// Выполняет действие при каждом изменении данных вида.
    /// </summary>
    void Do(Action<TData> action);

    /// <summary>
    /// Выполняет действие с идентификатором вида при каждом изменении его данных.
    /// </summary>
    void Do(Action<RepositoryObjectId, TData> action);

    /// <summary>
    /// Выполняет действие, когда данные вида перестают удовлетворять условиям маршрута.
    /// </summary>
    void OnDataStopSatisfying(Action<RepositoryObjectId> action);
}
