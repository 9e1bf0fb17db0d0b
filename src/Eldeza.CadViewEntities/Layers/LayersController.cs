/*
 * Resolves which layer a representation should be drawn on, and with what visibility, using a
 * snapshot of layer data and a layer name provider. The controller is an immutable ref struct:
 * WithCurrentContextLayer returns a copy that carries a context layer id and leaves the original
 * without one.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform;
using Eldeza.Functional;

namespace Eldeza.CadViewEntities.Layers;

public readonly ref partial struct LayersController
{
    private readonly LayersDataForRepresentationsDrawing _layersDataForDrawing;
    private readonly IConcurrentLayerNameProvider _layerNameProvider;
    /// <summary>
    /// This is None for controllers made by the public constructor and is set only through
    /// WithCurrentContextLayer.
    /// </summary>
    private readonly Optional<ObjectId> _currentContextLayerId;

    public LayersController(
        IConcurrentLayerNameProvider layerNameProvider,
        LayersDataForRepresentationsDrawing layersDataForDrawing)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(layersDataForDrawing.IsValid, nameof(layersDataForDrawing));
        Guard.ThrowIf.Argument.IsNull(layerNameProvider);
        _layerNameProvider = layerNameProvider;
        _layersDataForDrawing = layersDataForDrawing;
        _currentContextLayerId = Optional<ObjectId>.None;
    }

    /// <summary>
    /// The arguments are not re-checked here.
    /// </summary>
    private LayersController(
        ObjectId currentContextLayerId,
        IConcurrentLayerNameProvider layerNameProvider,
        LayersDataForRepresentationsDrawing layersDataForDrawing)
    {
        _currentContextLayerId = currentContextLayerId;
        _layerNameProvider = layerNameProvider;
        _layersDataForDrawing = layersDataForDrawing;
    }

    public LayersController WithCurrentContextLayer(ObjectId defaultLayerId) =>
        new(defaultLayerId, _layerNameProvider, _layersDataForDrawing);

    public RepresentationLayerSlice? TryGetLayerSlice(string overridingLayerName, Layer defaultLayer, bool is2DDocument)
    {
        // Returns null when no layer id can be resolved for the overriding name, the default layer
        // and the document kind.
        if (!TryGetLayerId(overridingLayerName, defaultLayer, is2DDocument, out ObjectId layerId, out RepresentationLayerSource source))
            return null;
        // The resolved id is looked up in the snapshot's visibility states, and the slice records
        // where the id came from.
        LayerVisibilityState visibilityState = _layersDataForDrawing.GetVisibilityStateOrThrow(layerId);
        return new RepresentationLayerSlice(layerId, visibilityState, source);
    }
}
