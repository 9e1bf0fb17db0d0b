namespace Eldeza.ProductCategorization.Ui;

/// <summary>
/// Построитель сгруппированного списка продуктов с видами.
/// </summary>
/// <typeparam name="TViewData">Данные вида продукта.</typeparam>
public interface IProductsWithViewsBuilder<TViewData>
{
    /// <summary>
    /// Устанавливает предикат видов продукта.
    /// </summary>
    /// <param name="predicate">Предикат видов.</param>
    /// <returns>Построитель сгруппированного списка продуктов с видами.</returns>
    IProductsWithViewsBuilder<TViewData> WithViewFilter(Predicate<TViewData> predicate);

    /// <summary>
    /// Устанавливает имя категории, для видов продуктов.
    /// </summary>
    /// <param name="categoryName">Название категории.</param>
    /// <returns>Построитель сгруппированного списка продуктов с видами.</returns>
    IProductsWithViewsBuilder<TViewData> WithCategoryName(string categoryName);
}
