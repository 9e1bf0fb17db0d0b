using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные изделия
/// </summary>
public interface IProductData : IDataWithInnerEntries
{
    /// <summary>
    ///     Имя изделия
    /// </summary>
    IProductName ProductName { get; }

    /// <summary>
    ///     Иерархия категоризации
    /// </summary>
    IDataCacheEntry<CategoryHierarchy> CategoryHierarchy { get; }

    /// <summary>
    ///     Данные представлений изделия
    /// </summary>
    IReadOnlyList<IDataCacheEntry<IViewData>> Views { get; }
}
