using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ModelIdViolations;

/// <summary>
///     Нарушение уникальности обозначения моделей
/// </summary>
public interface IProductUniqueIdViolationData : IDataWithInnerEntries
{
    /// <summary>
    ///     Обозначения модели
    /// </summary>
    public string Id { get; }

    /// <summary>
    ///     Описания продуктов с таким же обозначением
    /// </summary>
    IReadOnlyList<ProductIdentityDescription> ProductsWithSameId { get; }
}
