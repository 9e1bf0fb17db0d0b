namespace Eldeza.DescriptionRouters.DescriptionRouters;

using Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Маршрутизатор данных <typeparamref name="TData"/> одного семейства.
/// </summary>
public interface IFamilyDescriptionRouter<TData>
{
    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.Select"/>
    IFamilyDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.SelectLightweight"/>
    IFamilyDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.Where"/>
    IFamilyDescriptionRouter<TData> Where(Func<TData, bool> predicate);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.WhereLightweight"/>
    IFamilyDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate);

    /// <summary>
    /// Пропускает дальше только семейства, удовлетворяющие условию, которое пересчитывается по
    /// сигналу <paramref name="notifier"/>.
    /// </summary>
    IFamilyDescriptionRouter<TData> Where(Func<FamilyId, bool> predicate, IDescriptionNotifier<FamilyId> notifier);

    /// <summary>
    /// Выполняет действие при каждом изменении данных семейства.
    /// </summary>
    void Do(Action<TData> action);

    /// <summary>
    /// Выполняет действие с идентификатором семейства при каждом изменении его данных.
    /// </summary>
    void Do(Action<FamilyId, TData> action);

    /// <summary>
    /// Выполняет действие, когда данные семейства перестают удовлетворять условиям маршрута.
    /// </summary>
    void OnDataStopSatisfying(Action<FamilyId> action);
}
