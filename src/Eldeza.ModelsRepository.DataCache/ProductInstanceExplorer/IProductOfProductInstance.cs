using Eldeza.ModelsRepository.BasicData.Common.Attributes;

namespace Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;

/// <summary>
///     Фрагмент данных о изделии, владеющем экземпляром изделия.
/// </summary>
public interface IProductOfProductInstance
    : IProductInstanceFragment, IDataWithInnerEntries
{
    /// <summary>
    /// Cache entry of the owning product's data; null when no owning product data is available.
    /// </summary>
    public IDataCacheEntry<IProductData>? ProductData { get; }
}
