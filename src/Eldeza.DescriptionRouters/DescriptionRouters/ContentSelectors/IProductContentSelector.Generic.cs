namespace Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;

/// <summary>
/// Собираемые по репозиторию данные <typeparamref name="TData"/> изделий.
/// </summary>
public interface IProductContentSelector<TData>
{
    /// <summary>
    /// Собирает только данные, удовлетворяющие условию.
    /// </summary>
    IProductContentSelector<TData> Where(Func<TData, bool> predicate);

    /// <summary>
    /// Собирает только данные, удовлетворяющие дешёвому условию.
    /// </summary>
    IProductContentSelector<TData> WhereLightWeight(Func<TData, bool> predicate);

    /// <summary>
    /// Преобразует собираемые данные (с хранением результата).
    /// </summary>
    IProductContentSelector<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    /// <summary>
    /// Преобразует собираемые данные без хранения результата.
    /// </summary>
    IProductContentSelector<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);
}
