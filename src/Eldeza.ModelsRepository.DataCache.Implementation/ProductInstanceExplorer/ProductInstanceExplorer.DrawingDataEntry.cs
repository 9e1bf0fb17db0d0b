using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer;

/// <summary>
/// The explorer's drawing data entry: the instance's basic entry enriched, on each read, with the fragments the
/// configurator asks for.
/// </summary>
internal sealed partial class ProductInstanceExplorer
{
    public IDataCacheEntry<IProductInstanceDrawingData> GetEnrichedDrawingDataCacheEntry(
        IDataCacheEntry<IProductInstanceData> productInstanceData,
        Action<IProductInstanceDataEnrichmentConfigurator> configurator)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceData);
        Guard.ThrowIf.Argument.IsNull(configurator);

        return new EnrichedProductInstanceDataCacheEntry(this, productInstanceData, configurator);
    }
}
