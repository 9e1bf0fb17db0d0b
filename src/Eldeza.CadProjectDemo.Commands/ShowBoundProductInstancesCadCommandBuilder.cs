/*
 * Offers the show-bound-product-instances context menu item only when every selected top-level
 * object resolves to a view representation whose bound product instance id is valid. The item
 * carries the same command name the command class registers.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class ShowBoundProductInstancesCadCommandBuilder : CommandBuilderForTopLevelObjectsOnly {

    public override string Name => nameof(ShowBoundProductInstancesCadCommandBuilder);

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(SelectedCadObjectsCollection objects) {
        // Enumerable.All returns true for an empty collection, so zero objects pass this check.
        if (objects.CadDbObjects.All(IsGraphicSymbolOrLeaderBoundToProductInstance)) {
            yield return new MenuCommand("ELDEZA_SHOW_BOUND_PRODUCT_INSTANCE", Strings.ShowBoundProductInstances);
        }
    }

    private static bool IsGraphicSymbolOrLeaderBoundToProductInstance(ICadDbObject cadDbObject) {
        if (!ViewRepresentationProvider.TryGetViewRepresentation(cadDbObject, out IViewRepresentationWithBoundInstance representationWithBoundInstance)) {
            return false;
        }

        return representationWithBoundInstance.GetBoundProductInstanceId().IsValid();
    }
}
