namespace Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Собираемые в изделии или экземпляре данные <typeparamref name="TData"/> его элементов.
/// </summary>
public interface IProductItemContentSelector<TData>
{
    /// <summary>
    /// Собирает только данные, удовлетворяющие условию.
    /// </summary>
    IProductItemContentSelector<TData> Where(Func<TData, bool> predicate);

    /// <summary>
    /// Собирает только данные, удовлетворяющие дешёвому условию.
    /// </summary>
    IProductItemContentSelector<TData> WhereLightweight(Func<TData, bool> predicate);

    /// <summary>
    /// Преобразует собираемые данные (с хранением результата).
    /// </summary>
    IProductItemContentSelector<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <summary>
    /// Преобразует собираемые данные без хранения результата.
    /// </summary>
    IProductItemContentSelector<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <summary>
    /// Объединяет данные с фасадами семейств, идентификаторы которых выбраны из данных.
    /// </summary>
    IProductItemContentSelector<TResult> WithFamilyFacades<TResult>(
        Func<TData, IReadOnlyCollection<FamilyId>> familyIds,
        Func<TData, IReadOnlyDictionary<FamilyId, IFamilyFacadeBase>, TResult> combine);
}
