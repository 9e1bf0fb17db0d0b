using Eldeza.LayersSettings.DataModel;
using Eldeza.LayersSettings.DataModel.LayerSettings;

namespace Eldeza.CadViewEntities.Layers
{
    /// <summary>
    /// Each value's attribute names the settings interface that configures that layer.
    /// </summary>
    public enum Layer
    {
        [Layer(typeof(IConcurrentElementLayerSettings))]
        Element,

        [Layer(typeof(IConcurrentGraphicSymbolLayerSettings))]
        GraphicSymbol,

        [Layer(typeof(IConcurrentLeaderLayerSettings))]
        Leader
    }
}
