using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform;

namespace Eldeza.CadViewEntities.Layers;

/// <summary>
/// Represents a slice of layer information used for representation drawing, including layer identification,
/// visibility state, and source of the visibility.
/// </summary>
public sealed record RepresentationLayerSlice(
    ObjectId Id,
    LayerVisibilityState VisibilityState,
    RepresentationLayerSource Source);
