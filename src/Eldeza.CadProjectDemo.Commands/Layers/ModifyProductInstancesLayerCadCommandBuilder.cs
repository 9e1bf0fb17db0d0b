/*
 * Builds the context-menu entries for putting the selected product-instance view representations
 * on a layer. It first collects the user-defined layers already set on those representations. It
 * then yields one set-layer entry per available layer in sorted order, with a check mark on
 * current ones. After that come entries for current layers that are no longer available, then a
 * single reset entry. Nothing is yielded when the selection holds no such representations or the
 * document offers no layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;

namespace Eldeza.CadProjectDemo.Commands.Layers;

[MenuCommandBuilder]
internal sealed class ModifyProductInstancesLayerCadCommandBuilder : ICommandBuilder
{
    private readonly IConcurrentLayerNamesSorter _layerNamesSorter;

    public ModifyProductInstancesLayerCadCommandBuilder(IConcurrentLayerNamesSorter layerNamesSorter)
    {
        Guard.ThrowIf.Argument.IsNull(layerNamesSorter);

        _layerNamesSorter = layerNamesSorter;
    }

    public String Name => "SetProductInstancesLayerCadCommandBuilder";

    public IEnumerable<MenuCommand> GetSupportedContextMenuCommands(ConstantList<ObjectSelectionItem> objectSelectionItems, MenuCommandDocumentParameters parameters)
    {
        // Because this method is an iterator, this check and everything below run only when the
        // caller starts enumerating, not at the call itself.
        Guard.ThrowIf.Argument.IsStructNotInitialized(objectSelectionItems.IsValid);

        if (!SelectionUtils.TryGetAnyLevelViewRepresentations(objectSelectionItems, out ConstantList<IViewRepresentationWithOverridableLayer> viewRepresentations))
        {
            yield break;
        }

        if (parameters.AvailableLayersNames.IsEmpty)
        {
            yield break;
        }

        // The set keeps each layer name once, so three selected instances on the same layer add a
        // single entry here.
        var currentLayers = new HashSet<String>();

        foreach (var rep in viewRepresentations)
        {
            if (rep.TryGetUserDefinedLayerName(out var name))
            {
                currentLayers.Add(name);
            }
        }

        foreach (var name in _layerNamesSorter.Sort(parameters.AvailableLayersNames.AsEnumerable()))
        {
            // True marks a layer taken from the available list; the unavailable entries below pass
            // false.
            var layerParameters = new SetProductInstancesLayerCadCommandParameters(name, true);
            String current = currentLayers.Contains(name) ? "✓ " : String.Empty;

            yield return new MenuCommand("ELDEZA_SET_LAYER", current + name, Strings.SetLayer, layerParameters);
        }

        // Unavailable and reset entries appear only when at least one representation already has a
        // user-defined layer to show or reset.
        if (!currentLayers.IsEmpty())
        {
            // Current layers absent from the available list get their own labelled entry; those
            // already listed above are filtered out to avoid duplicates.
            foreach (var name in _layerNamesSorter.Sort(currentLayers.Where(name => !parameters.AvailableLayersNames.Contains(name))))
            {
                var layerParameters = new SetProductInstancesLayerCadCommandParameters(name, false);
                yield return new MenuCommand("ELDEZA_SET_LAYER", "✓ " + name + " " + Strings.UnavailableLayer, Strings.SetLayer, layerParameters);
            }

            yield return new MenuCommand("ELDEZA_RESET_LAYER", Strings.ResetProductInstancesLayer, Strings.SetLayer, null);
        }
    }
}
