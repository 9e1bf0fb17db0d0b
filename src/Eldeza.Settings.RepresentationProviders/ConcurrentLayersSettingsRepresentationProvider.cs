/*
 * Builds the layers section of the settings tree as three levels: a root branch holding a 3D
 * branch and a 2D branch, each with one leaf per entry in the injected layer settings list. Every
 * leaf gets a view model from the shared factory, fed with that layer's 3D or 2D parameters and a
 * saver wrapping the same layer settings object. Only the leaves get view models; the root is
 * given null. With two layers, the root holds two branches of two leaves each, six items below the
 * root.
 */
using Eldeza.LayersSettings.DataModel;
using Eldeza.LayersSettings.DataModel.LayerSettings;
using Eldeza.LayersSettings.Representation.ViewModels;
using Eldeza.Container;
using Eldeza.Settings.Representation;
using Eldeza.Settings.RepresentationProviders.Resources;
using Prisarix.Common.Guard;
using System.Linq;
using System.Collections.Generic;

namespace Eldeza.Settings.RepresentationProviders
{
  [SettingsRepresentationProvider]
  internal sealed class ConcurrentLayersSettingsRepresentationProvider : IConcurrentSettingsRepresentationProvider
  {
    /// <summary>
    /// There is one entry per layer. The same list, in the same order, drives both the 3D and the
    /// 2D branch, so both branches list the layers identically. An empty list yields two branches
    /// with empty child lists.
    /// </summary>
    private readonly IReadOnlyList<IConcurrentLayerSettings> _layersSettings;
    /// <summary>
    /// This factory's Create takes the window lifetime, the parameters to edit and the saver meant
    /// to write them back, and returns the leaf's view model.
    /// </summary>
    private readonly IFactory<
      LayerParameters,
      ILayerParametersSaver,
      ILayerViewSettingsViewModel
      > _layerViewSettingsViewModelFactory;


    public ConcurrentLayersSettingsRepresentationProvider(IReadOnlyList<IConcurrentLayerSettings> layersSettings,
      IFactory<
        LayerParameters,
        ILayerParametersSaver,
        ILayerViewSettingsViewModel
        > layerViewSettingsViewModelFactory)
    {
      Guard.ThrowIf.Argument.IsNull(layerViewSettingsViewModelFactory, nameof(layerViewSettingsViewModelFactory));
      Guard.ThrowIf.Argument.IsNull(layersSettings, nameof(layersSettings));

      _layersSettings = layersSettings;
      _layerViewSettingsViewModelFactory = layerViewSettingsViewModelFactory;
    }


    public SettingsTreeItem ProvideTreeItem(ILifetime windowLifetime)
    {
      Guard.ThrowIf.Argument.IsNull(windowLifetime, nameof(windowLifetime));
      
      // The 3D branch is added first and the 2D branch second, which fixes their order in the
      // root's children list.
      IReadOnlyList<SettingsTreeItem> layersViewSettings = new List<SettingsTreeItem>
                                                           {
                                                             ConstructLayer3dViewSettingsTreeBranch(windowLifetime),
                                                             ConstructLayer2dViewSettingsTreeBranch(windowLifetime)
                                                           };

      // The root branch passes settingsViewModel as null, so only the leaves below it carry view
      // models.
      return new SettingsTreeItem(Strings.LayersSettingsTreeBranchName,
                                  layersViewSettings,
                                  settingsViewModel: null);
    }


    /// <summary>
    /// Формирует группу элементов представления настроек слоев 3D модели вида.
    /// </summary>
    /// <param name="windowLifetime">Время жизни окна настроек.</param>
    /// <returns>Сформированная группа элементов представления настроек.</returns>
    private SettingsTreeItem ConstructLayer3dViewSettingsTreeBranch(ILifetime windowLifetime)
    {
      // Select is lazy: no view model or saver is created until ToList below enumerates it. At
      // that point the factory runs once per layer, in list order. Each saver wraps the whole
      // layer settings object, while the factory receives only that layer's Layer3DParameters.
      var layer3dViewSettingsTreeItems = _layersSettings.Select(layerSettings => new SettingsTreeItem(layerSettings.Layer3DParameters.Name,
                                                                                                      branchChildren   : null,
                                                                                                      _layerViewSettingsViewModelFactory.Create(windowLifetime,
                                                                                                                                                layerSettings.Layer3DParameters,
                                                                                                                                                new Layer3DViewParametersSaver(layerSettings))));

      // ToList turns the children into a fixed list, so enumerating the branch's children later
      // does not call the factory again.
      return new SettingsTreeItem(Strings.ViewTitle3D,
                                  layer3dViewSettingsTreeItems.ToList());
    }
    
    
    /// <summary>
    /// Формирует группу элементов представления настроек слоев 2D модели вида.
    /// </summary>
    /// <param name="windowLifetime">Время жизни окна настроек.</param>
    /// <returns>Сформированная группа элементов представления настроек.</returns>
    private SettingsTreeItem ConstructLayer2dViewSettingsTreeBranch(ILifetime windowLifetime)
    {
      // This mirrors the 3D branch but uses Layer2DParameters and a Layer2DViewParametersSaver.
      // Keep the two methods in step when changing either.
      var layer2dViewSettingsTreeItems = _layersSettings.Select(layerSettings => new SettingsTreeItem(layerSettings.Layer2DParameters.Name,
                                                                                                      branchChildren   : null,
                                                                                                      _layerViewSettingsViewModelFactory.Create(windowLifetime,
                                                                                                                                                layerSettings.Layer2DParameters,
                                                                                                                                                new Layer2DViewParametersSaver(layerSettings))));

      return new SettingsTreeItem(Strings.ViewTitle2D,
                                  layer2dViewSettingsTreeItems.ToList());
    }
  }
}
