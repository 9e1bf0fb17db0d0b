namespace Eldeza.CadLayers.Reactors.ViewModels;

/// <summary>
/// The choice the user makes when a layer that product instances stand on is removed: reset their
/// layer, or move them to another available layer.
/// </summary>
internal interface IUserDefinedLayerRemoveViewModel
{
    /// <summary> The instances go back to the layer their family gives them. </summary>
    bool ResetLayer { get; }

    /// <summary> The instances move to <see cref="SelectedLayerName"/>. </summary>
    bool SelectNewLayer { get; }

    /// <summary> The layer chosen for the instances, or null while none is chosen. </summary>
    string? SelectedLayerName { get; }
}
