namespace Eldeza.DescriptionRouters.DescriptionRouters;

using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

/// <summary>
/// Маршрутизатор данных <typeparamref name="TData"/> одного изделия.
/// </summary>
public interface IProductDescriptionRouter<TData>
{
    /// <summary>
    /// Добавляет к данным собранные в изделии описания.
    /// </summary>
    IProductDescriptionRouter<(IReadOnlyCollection<TAdditionalData> additionalData, TData data)> With<TAdditionalData>(
        Func<IProductContentSelector, IProductItemContentSelector<TAdditionalData>> selector);

    /// <summary>
    /// Переходит к каждому экземпляру изделия с описанием <typeparamref name="TInstanceDescription"/>.
    /// </summary>
    IInstanceDescriptionRouter<(TData data, TInstanceDescription description)> ForInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription;

    /// <summary>
    /// Переходит к экземплярам, выбранным из данных изделия, вместе с их записями.
    /// </summary>
    IInstanceDescriptionRouter<(TEntry entry, TInstanceDescription description)> ForInstanceEntries<TEntry, TInstanceDescription>(
        Func<TData, ConstantDictionary<ProductInstanceId, TEntry>> entriesSelector)
        where TInstanceDescription : class, IProductInstanceDescription;

    /// <summary>
    /// Переходит к каждому виду изделия с описанием <typeparamref name="TViewDescription"/>.
    /// </summary>
    IViewDescriptionRouter<(TData data, TViewDescription description)> ForViews<TViewDescription>()
        where TViewDescription : class, IViewDescription;

    /// <summary>
    /// Переходит к каждому семейству изделия с фасадом <typeparamref name="TFacade"/>.
    /// </summary>
    IFamilyDescriptionRouter<(TData data, TFacade family)> ForFamilies<TFacade>()
        where TFacade : class, IFamilyFacadeBase;

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.Where"/>
    IProductDescriptionRouter<TData> Where(Func<TData, bool> predicate);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.WhereLightweight"/>
    IProductDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate);

    /// <summary>
    /// Пропускает дальше только изделия, удовлетворяющие условию, которое пересчитывается по
    /// сигналу <paramref name="notifier"/>.
    /// </summary>
    IProductDescriptionRouter<TData> Where(Func<RepositoryObjectId, bool> predicate, IDescriptionNotifier<RepositoryObjectId> notifier);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.Select"/>
    IProductDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <inheritdoc cref="IRepositoryDescriptionRouter{TData}.SelectLightweight"/>
    IProductDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <summary>
    /// Выполняет действие при каждом изменении данных изделия.
    /// </summary>
    void Do(Action<TData> action);

    /// <summary>
    /// Выполняет действие с идентификатором изделия при каждом изменении его данных.
    /// </summary>
    void Do(Action<RepositoryObjectId, TData> action);

    /// <summary>
    /// Выполняет действие, когда данные изделия перестают удовлетворять условиям маршрута.
    /// </summary>
    void OnDataStopSatisfying(Action<RepositoryObjectId> action);
}
