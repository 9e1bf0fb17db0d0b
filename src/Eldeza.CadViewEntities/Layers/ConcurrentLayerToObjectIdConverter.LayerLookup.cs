using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.CadPlatform;
using Eldeza.LayersSettings.DataModel;

namespace Eldeza.CadViewEntities.Layers;

internal sealed partial class ConcurrentLayerToObjectIdConverter
{
    public ObjectId GetOrCreate(OpenCadObjectService openCadObjectService, CadDatabaseCookie database, Layer layer, bool is2DDocument)
    {
        Guard.ThrowIf.Argument.IsNull(database);

        return _layerObjectIdProvider.GetOrCreate(openCadObjectService, database, GetLayerParameters(layer, is2DDocument));
    }

    public string GetLayerName(Layer layer, bool is2DDocument) => GetLayerParameters(layer, is2DDocument).Name;

    /// <summary>
    /// The layer's parameters for a 2D drawing or for a 3D model's view, from the settings its attribute names.
    /// </summary>
    private LayerParameters GetLayerParameters(Layer layer, bool is2DDocument)
    {
        var layerSettings = _layerMap[layer];
        return is2DDocument ? layerSettings.Layer2DParameters : layerSettings.Layer3DParameters;
    }
}
