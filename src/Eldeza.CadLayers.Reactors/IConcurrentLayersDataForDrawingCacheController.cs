/*
 * Declares the cache controller that the layer reactor calls to rebuild a view's layers data from
 * a database, returning the fresh data for invalidating representations.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using LayersData = Eldeza.CadViewEntities.Layers.LayersDataForRepresentationsDrawing;

namespace Eldeza.CadLayers.Reactors;

internal interface IConcurrentLayersDataForDrawingCacheController
{
    LayersData InvalidateLayersData(
        OpenCadObjectService openService,
        CadDatabaseCookie database,
        ViewId viewId);
}
