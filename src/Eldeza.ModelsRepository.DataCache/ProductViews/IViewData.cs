using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache.ProductViews;

/// <summary>
///     Данные представления
/// </summary>
public interface IViewData : IDataWithInnerEntries
{
    /// <summary>
    ///     Путь представления
    /// </summary>
    IViewPath Path { get; }

    /// <summary>
    ///     Иерархия категоризации
    /// </summary>
    CategoryHierarchy? CategoryHierarchy { get; }

    /// <summary>
    ///     Файлы фильтрации семейств
    /// </summary>
    IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }
}
