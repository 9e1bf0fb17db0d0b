/*
 * Builds the settings control for graphic symbol layer view models, which the base class routes
 * here after its type check succeeds.
 */
using System.Windows.Controls;
using Eldeza.GraphicSymbolLayerSettings.Representation.ViewModels;
using Eldeza.GraphicSymbolLayerSettings.Representation.Views;

namespace Eldeza.Settings.ControlFactory.ControlCreators;

/// <summary>
/// This attribute is what lets the registrator pick the class up.
/// </summary>
[SettingsControlCreator]
internal sealed class ConcurrentGraphicSymbolLayerSettingsControlCreator
    : ConcurrentSettingsControlCreatorBase<IGraphicSymbolLayerSettingsViewModel>
{
    protected override UserControl CreateControl(IGraphicSymbolLayerSettingsViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        return new GraphicSymbolLayerSettingsControl(viewModel);
    }
}
