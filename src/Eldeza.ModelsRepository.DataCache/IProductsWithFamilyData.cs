/*
 * Exposes cached product data entries, alongside the inherited inner-entries view.
 */
namespace Eldeza.ModelsRepository.DataCache;

public interface IProductsWithFamilyData : IDataWithInnerEntries
{
    IReadOnlyList<IDataCacheEntry<IProductData>> Products { get; }
}
