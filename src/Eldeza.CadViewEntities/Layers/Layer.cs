/*
 * Lists the layers handled here, each bound by a Layer attribute to the settings interface type
 * that configures it, so a value can be traced to its settings contract.
 */
using Eldeza.LayersSettings.DataModel;
using Eldeza.LayersSettings.DataModel.LayerSettings;

namespace Eldeza.CadViewEntities.Layers
{
    public enum Layer
    {
        [Layer(typeof(IConcurrentElementLayerSettings))]
        Element,

        [Layer(typeof(IConcurrentGraphicSymbolLayerSettings))]
        GraphicSymbol,

        [Layer(typeof(IConcurrentLeaderLayerSettings))]
        Leader,

        /// <summary>
        /// The CAD host's own layer "0".
        /// </summary>
        [Layer(typeof(IConcurrentLayer0Settings))]
        Layer_0
    }
}
