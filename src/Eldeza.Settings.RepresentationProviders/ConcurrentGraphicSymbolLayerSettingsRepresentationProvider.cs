/*
 * Supplies the settings tree with a single leaf for the layer-specific graphic symbol settings.
 * Its caption comes from the string resources, and its view model is built by the injected factory
 * once per call for the given window lifetime.
 */
using Eldeza.Container;
using Eldeza.GraphicSymbolLayerSettings.Representation.ViewModels;
using Eldeza.Settings.Representation;
using Eldeza.Settings.RepresentationProviders.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.Settings.RepresentationProviders
{
  [SettingsRepresentationProvider]
  internal sealed class ConcurrentGraphicSymbolLayerSettingsRepresentationProvider : IConcurrentSettingsRepresentationProvider
  {
    private readonly IFactory<IGraphicSymbolLayerSettingsViewModel> _graphicSymbolLayerSettingsViewModelFactory;


    public ConcurrentGraphicSymbolLayerSettingsRepresentationProvider(IFactory<IGraphicSymbolLayerSettingsViewModel> graphicSymbolLayerSettingsViewModelFactory)
    {
      Guard.ThrowIf.Argument.IsNull(graphicSymbolLayerSettingsViewModelFactory, nameof(graphicSymbolLayerSettingsViewModelFactory));

      _graphicSymbolLayerSettingsViewModelFactory = graphicSymbolLayerSettingsViewModelFactory;
    }


    public SettingsTreeItem ProvideTreeItem(ILifetime windowLifetime)
    {
      Guard.ThrowIf.Argument.IsNull(windowLifetime, nameof(windowLifetime));

      // This is a leaf item, so branchChildren is null. The view model is created here, so every
      // ProvideTreeItem call yields a fresh one bound to windowLifetime.
      return new SettingsTreeItem(Strings.GraphicSymbolSpecificLayerSettingsBranchName,
                                  branchChildren       : null,
                                  _graphicSymbolLayerSettingsViewModelFactory.Create(windowLifetime));
    }
  }
}
