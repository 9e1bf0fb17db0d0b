/*
 * Wraps a cache entry of basic product instance data as a cache entry of drawing data, computing
 * the enriched result on each GetData call through the provider and the stored configurator.
 */
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer;

internal sealed class EnrichedProductInstanceDataCacheEntry : IDataCacheEntry<IProductInstanceDrawingData>
{
    private readonly IEnrichedProductInstanceDataProvider _provider;
    private readonly IDataCacheEntry<IProductInstanceData> _cacheEntry;
    private readonly Action<IProductInstanceDataEnrichmentConfigurator> _configurator;

    public EnrichedProductInstanceDataCacheEntry(IEnrichedProductInstanceDataProvider provider,
                                                 IDataCacheEntry<IProductInstanceData> cacheEntry,
                                                 Action<IProductInstanceDataEnrichmentConfigurator> configurator)
    {
        Guard.ThrowIf.Argument.IsNull(configurator);
        Guard.ThrowIf.Argument.IsNull(cacheEntry);
        Guard.ThrowIf.Argument.IsNull(provider);

        _provider = provider;
        _cacheEntry = cacheEntry;
        _configurator = configurator;
    }

    public IProductInstanceDrawingData? GetData()
    {
        // Null when the basic data is not loaded yet; the provider can also return null when a
        // configured fragment is missing.
        if (!_cacheEntry.TryGetData(out var productInstanceData))
        {
            return null;
        }

        return _provider.GetEnrichedData(productInstanceData, _configurator);
    }

    /// <summary>
    /// Identity comes from the wrapped entry, so both entries report the same instance id.
    /// </summary>
    public InstanceId Id => _cacheEntry.Id;
    public Type DataIfaceId => typeof(IProductInstanceDrawingData);
}
