using Eldeza.CadPlatform;

namespace Eldeza.CadViewEntities.Layers;

/// <summary> 
/// Represents a renderer that filters layers based on suitability for printing.
/// </summary>
public sealed class PrintableLayerRenderKindProvider : ILayerRenderKindProvider
{
    private PrintableLayerRenderKindProvider()
    {
    }

    public static readonly PrintableLayerRenderKindProvider Instance = new();

    /// <summary>
    /// Returns the <see cref="LayerRenderKind"/> of the layer based on whether it is printable or not.
    /// </summary>
    /// <returns><see cref="LayerRenderKind"/>.</returns>
    public LayerRenderKind GetLayerRenderKind(LayerVisibilityState layerVisibilityState) =>
        layerVisibilityState switch
        {
            { IsFrozen: true } or { IsOff: true } or { IsPlottable: false } => LayerRenderKind.NotRenderable,
            _ => LayerRenderKind.Visible
        };
}
