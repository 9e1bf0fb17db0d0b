namespace Eldeza.CadViewEntities.Layers;

internal sealed partial class LayerNameComparer
{
    /// <summary>
    /// A name of the drawing's own layers or of the program's; a null name is none.
    /// </summary>
    private bool IsSystemLayer(string? layerName) => layerName != null && _systemLayerNames.Contains(layerName);
}
