/*
 * Returns the object id of the layer table record with the requested name, creating and
 * configuring the record when the table lacks it. The layer table stays open for write during the
 * whole lookup-or-create and is closed when the cookie in GetOrCreate is disposed. A new instance
 * is made per request within a project scope.
 */
using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Drawing;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Eldeza.LayersSettings.DataModel;

namespace Eldeza.CadViewEntities.Layers;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class LayerObjectIdProvider : ILayerObjectIdProvider
{
    public ObjectId GetOrCreate(OpenCadObjectService openCadObjectService, CadDatabaseCookie database, LayerParameters layerParameters)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(layerParameters);

        using CadObjectCookie<IDbLayerTable> cookie = openCadObjectService.OpenLayerTableOrThrow(database, OpenMode.ForWrite);
        return GetOrCreateLayerTableRecord(openCadObjectService, database, cookie.Object, layerParameters);
    }

    private static ObjectId GetOrCreateLayerTableRecord(
        OpenCadObjectService openCadObjectService,
        CadDatabaseCookie database,
        IDbLayerTable layerTable,
        LayerParameters layerParameters)
    {
        string name = layerParameters.Name;
        // An existing layer is returned as is; its line type, weight, transparency and plot flag
        // are neither compared with layerParameters nor updated from them.
        if (layerTable.Has(name))
            return layerTable.GetAt(name, false);

        // The new record is created with only its name and appended to the table, then opened
        // through its id so that the remaining properties can be set.
        var cadId = CadPrimitivesFactory.CreateLayerTableRecord(layerTable.NewSymbolTableEntry<IDbLayerTableRecord>(), name)
            .Append();

        using var layerTableRecord = cadId.ToCookie<IDbLayerTableRecord>();
        var record = layerTableRecord.Object;
        // Line type and weight are converted from the settings values to CAD values before they
        // are applied.
        LineType lineType = LineTypeToCadConverter.Convert(layerParameters.LineType);
        LineWeight lineWeight = LineWeightToCadConverter.Convert(layerParameters.LineWeight);

        ObjectId lineTypeObjectId = DatabaseLineTypeIds.Read(openCadObjectService, database).GetIdOrContinuous(lineType);
        record.Transparency = new Transparency(layerParameters.Transparency);
        record.LineWeight = lineWeight;
        record.LineTypeObjectId = lineTypeObjectId;
        record.IsPlottable = layerParameters.IsPlottable;
        // The id is read from the opened new record.
        return record.ObjectId;
    }
}
