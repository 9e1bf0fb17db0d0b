using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities.Layers;

public readonly ref partial struct LayersController
{
    /// <summary>
    /// The overriding layer when the drawing has it, else the layer of the context drawn in (the parent's),
    /// else the drawing's layer of the default layer's name.
    /// </summary>
    private bool TryGetLayerId(string overridingLayerName, Layer defaultLayer, bool is2DDocument, out ObjectId layerId, out RepresentationLayerSource source)
    {
        if (!string.IsNullOrEmpty(overridingLayerName) && _layersDataForDrawing.TryGetLayerId(overridingLayerName, out layerId))
        {
            source = RepresentationLayerSource.Overridden;
            return true;
        }

        if (_currentContextLayerId.HasValue)
        {
            layerId = _currentContextLayerId.Value;
            source = RepresentationLayerSource.Inherited;
            return true;
        }

        source = RepresentationLayerSource.Initialising;
        return _layersDataForDrawing.TryGetLayerId(_layerNameProvider.GetLayerName(defaultLayer, is2DDocument), out layerId);
    }
}
