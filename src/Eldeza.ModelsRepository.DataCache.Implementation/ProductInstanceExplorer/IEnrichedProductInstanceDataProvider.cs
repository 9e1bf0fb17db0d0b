/*
 * Declares building drawing data from product instance data, with an optional enrichment
 * configurator callback that may be null.
 */
using System;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer;

internal interface IEnrichedProductInstanceDataProvider
{
    ProductInstanceDrawingData GetEnrichedData(IProductInstanceData productInstanceData, Action<IProductInstanceDataEnrichmentConfigurator>? configurator);
}
