/*
 * Reads every layer table record of a database into a LayersDataForRepresentationsDrawing, pairing
 * each layer id with its name and visibility state. The table and each record are opened
 * read-only, and each record is closed as soon as it has been read.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;

namespace Eldeza.CadViewEntities.Layers;

public static class LayerUtils
{
    public static LayersDataForRepresentationsDrawing CollectLayersDataForRepresentationsDrawing(OpenCadObjectService openService, CadDatabaseCookie database)
    {
        Guard.ThrowIf.Argument.IsNull(database);

        using var cookie = openService.OpenLayerTableOrThrow(database, OpenMode.ForRead);

        IDbLayerTable layerTable = cookie.Object;

        ObjectId[] layerIds = layerTable.GetTableRecords(true);
        // Capacity equals the record count; the builder drops repeated names, so the result can
        // hold fewer entries.
        LayersDataForRepresentationsDrawing.Builder builder = new(layerIds.Length);
        foreach (ObjectId layerId in layerIds)
        {
            using var layerCookie = openService.OpenOrThrow<IDbLayerTableRecord>(layerId, OpenMode.ForRead);
            IDbLayerTableRecord layerTableRecord = layerCookie.Object;
            builder.Add(layerId, layerTableRecord.Name, layerTableRecord.GetVisibilityState());
        }

        return builder.Build();
    }
}
