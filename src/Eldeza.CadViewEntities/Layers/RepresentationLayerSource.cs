using Eldeza.LayersSettings.DataModel;

namespace Eldeza.CadViewEntities.Layers
{
    /// <summary>
    /// Tells where a representation's layer settings came from.
    /// </summary>
    public enum RepresentationLayerSource
    {
        /// <summary>
        /// Источником является <see cref="LayerSettings.Definition"/>.
        /// </summary>
        Initialising,

        /// <summary>
        /// Источником является <see cref="LayerSettings.Origin"/>.
        /// </summary>
        Inherited,

        /// <summary>
        /// Источником являются данные из <see cref="ILayerSettingsCollectionEditor"/>.
        /// </summary>
        Overridden
    }
}
