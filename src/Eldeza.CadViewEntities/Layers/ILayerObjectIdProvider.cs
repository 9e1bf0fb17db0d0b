/*
 * Internal provider that gets or creates a CAD layer object identifier from layer parameters
 * rather than from a Layer value.
 */
using Eldeza.LayersSettings.DataModel;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities.Layers;

internal interface ILayerObjectIdProvider
{
    ObjectId GetOrCreate(
        OpenCadObjectService openCadObjectService,
        CadDatabaseCookie database,
        LayerParameters layerParameters);
}
