/*
 * Pairs a cached product entry with its trace product description; each read of the name asks the
 * entry again.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.TraceRouting.DataCache;

public sealed record TraceInfo(IDataCacheEntry<IProductData> ProductData, TraceProductDescription TraceProductDescription)
{
    public string ProductName => ProductData.GetProductName();
}
