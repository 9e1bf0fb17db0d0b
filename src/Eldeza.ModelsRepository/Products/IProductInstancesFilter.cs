namespace Eldeza.ModelsRepository.Products;

/// <summary>
///     Фильтр для выбора экземпляров продуктов
/// </summary>
public interface IProductInstancesFilter
{
    /// <summary>
    ///     Индикатор поиска вглубь по вложенным экземплярам
    /// </summary>
    bool DepthSearch { get; }

    /// <summary>
    /// An instance is selected when this returns true.
    /// </summary>
    Predicate<IReadOnlyProductInstance> Predicate { get; }
}
