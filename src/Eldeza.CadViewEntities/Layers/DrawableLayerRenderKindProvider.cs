using Eldeza.CadPlatform;

namespace Eldeza.CadViewEntities.Layers;

/// <summary>
/// Represent a renderer that filters layers based on suitability for drawing.
/// </summary>
public sealed class DrawableLayerRenderKindProvider : ILayerRenderKindProvider
{
    private DrawableLayerRenderKindProvider()
    {
    }

    public static readonly DrawableLayerRenderKindProvider Instance = new();

    /// <summary>
    /// Returns the <see cref="LayerRenderKind"/> of the layer based on whether it is visible or not.
    /// </summary>
    /// <returns><see cref="LayerRenderKind"/>.</returns>
    public LayerRenderKind GetLayerRenderKind(LayerVisibilityState layerVisibilityState) =>
        layerVisibilityState switch
        {
            { IsFrozen: true } => LayerRenderKind.NotRenderable,
            { IsOff: true } => LayerRenderKind.Invisible,
            _ => LayerRenderKind.Visible
        };
}
