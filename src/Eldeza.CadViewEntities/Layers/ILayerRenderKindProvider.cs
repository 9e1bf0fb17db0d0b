using Eldeza.CadPlatform;

namespace Eldeza.CadViewEntities.Layers;

/// <summary>
/// Определяет необходимость визуальной отрисовки данного слоя
/// и выполняет сопоставление состояния слоя с <see cref="LayerRenderKind"/>.
/// </summary>
public interface ILayerRenderKindProvider
{
    /// <summary>
    /// Maps the platform layer visibility state to how the layer is rendered.
    /// </summary>
    LayerRenderKind GetLayerRenderKind(LayerVisibilityState layerVisibilityState); 
}
