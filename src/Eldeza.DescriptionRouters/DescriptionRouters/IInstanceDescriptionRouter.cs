namespace Eldeza.DescriptionRouters.DescriptionRouters;

using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;

/// <summary>
/// Маршрутизатор данных <typeparamref name="TData"/> одного экземпляра изделия.
/// </summary>
public interface IInstanceDescriptionRouter<TData>
{
    /// <summary>
    /// Добавляет к данным собранные в экземпляре описания.
    /// </summary>
    IInstanceDescriptionRouter<(IReadOnlyCollection<TAdditionalData> AdditionalData, TData Data)> With<TAdditionalData>(
        Func<IProductInstanceContentSelector, IProductItemContentSelector<TAdditionalData>> selector);

    /// <summary>
    /// Добавляет к данным базовое изделие экземпляра.
    /// </summary>
    IInstanceDescriptionRouter<(ProductId Product, TData Data)> WithBaseProduct();

    /// <summary>
    /// Добавляет к данным фасад семейства <typeparamref name="TFacade"/>, даже если оно не присоединено.
    /// </summary>
    IInstanceDescriptionRouter<(TFacade Facade, TData Data)> WithFacadeEvenIfNotAttached<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Переходит к каждому семейству экземпляра с фасадом <typeparamref name="TFacade"/>.
    /// </summary>
    IFamilyDescriptionRouter<(TData Data, TFacade Facade)> ForFamilies<TFacade>()
        where TFacade : class, IFamilyFacadeBase;

    /// <summary>
    /// Переходит к непустым точкам врезки экземпляра, выбранного из данных.
    /// </summary>
    IInstanceDescriptionRouter<SurfaceIncutPoints> SelectNotEmptySurfaceIncutPoints(Func<TData, ProductInstanceId> idSelector);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.Select"/>
    IInstanceDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.SelectLightweight"/>
    IInstanceDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.Where"/>
    IInstanceDescriptionRouter<TData> Where(Func<TData, bool> predicate);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.WhereLightweight"/>
    IInstanceDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate);

    /// <summary>
    /// Пропускает дальше только экземпляры, удовлетворяющие условию, которое пересчитывается по
    /// сигналу <paramref name="notifier"/>.
    /// </summary>
    IInstanceDescriptionRouter<TData> Where(Func<ProductInstanceId, bool> predicate, IDescriptionNotifier<ProductInstanceId> notifier);

    /// <summary>
    /// Добавляет к данным значение, накопленное функцией по всем прошедшим данным.
    /// </summary>
    IInstanceDescriptionRouter<(TData Data, TAggregatedData AggregatedData)> Aggregate<TAggregatedData>(
        TAggregatedData initialValue, Func<TData, TAggregatedData, TAggregatedData> aggregatingFunc);

    /// <summary>
    /// Присоединяет к экземпляру семейство <typeparamref name="TFamily"/> и заполняет его действием.
    /// </summary>
    IInstanceDescriptionRouter<TData> Attach<TFamily>(Action<TData, IAttachable<TFamily>> action)
        where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Выполняет действие при каждом изменении данных экземпляра.
    /// </summary>
    void Do(Action<TData> action);

    /// <summary>
    /// Выполняет действие с идентификатором экземпляра при каждом изменении его данных.
    /// </summary>
    void Do(Action<ProductInstanceId, TData> action);

    /// <summary>
    /// Выполняет действие, когда данные экземпляра перестают удовлетворять условиям маршрута.
    /// </summary>
    void OnDataStopSatisfying(Action<ProductInstanceId> action);
}
