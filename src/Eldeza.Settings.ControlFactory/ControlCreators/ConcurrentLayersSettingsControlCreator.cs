/*
 * Builds the settings control for layer view settings view models, which the base class routes
 * here after matching their type.
 */
using System.Windows.Controls;
using Eldeza.LayersSettings.Representation.ViewModels;
using Eldeza.LayersSettings.Representation.Views;

namespace Eldeza.Settings.ControlFactory.ControlCreators;

[SettingsControlCreator]
internal sealed class ConcurrentLayersSettingsControlCreator
    : ConcurrentSettingsControlCreatorBase<ILayerViewSettingsViewModel>
{
    protected override UserControl CreateControl(ILayerViewSettingsViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        // Each call returns a new control.
        return new LayerSettingsControl(viewModel);
    }
}
