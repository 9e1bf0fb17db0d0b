using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform;

namespace Eldeza.CadViewEntities.Layers;

public readonly partial struct LayersDataForRepresentationsDrawing
{
    /// <summary>
    /// False for a default value, whose maps were never built.
    /// </summary>
    public bool IsValid => _layerVisibilityStates.IsValid;

    /// <summary>
    /// The id of the drawing's layer of that name, if the data holds one.
    /// </summary>
    public bool TryGetLayerId(string layerName, out ObjectId layerId) => _layerByName.TryGetValue(layerName, out layerId);

    /// <summary>
    /// Throws for a layer the data was not collected with.
    /// </summary>
    public LayerVisibilityState GetVisibilityStateOrThrow(ObjectId layerId) =>
        _layerVisibilityStates.TryGetValue(layerId, out LayerVisibilityState visibilityState)
            ? visibilityState
            : throw new KeyNotFoundException($"Layer {layerId} has no visibility state in the collected layer data");
}
