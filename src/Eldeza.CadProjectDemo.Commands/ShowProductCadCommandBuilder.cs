/*
 * Decides whether the show-product context menu item appears. It requires exactly one selection
 * item that resolves, at any level, to a product instance view representation. It then asks the
 * navigator whether that instance's product can be shown. This way the menu offers the item only
 * where the same navigator reports the product as showable.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProductViewsNavigation;
using Eldeza.ProductViewsNavigation.Resources;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class ShowProductCadCommandBuilder : ICommandBuilder {
    private readonly IConcurrentProductInProjectManagerNavigator _productNavigator;

    public ShowProductCadCommandBuilder(IConcurrentProductInProjectManagerNavigator productNavigator) {
        Guard.ThrowIf.Argument.IsNull(productNavigator);
        _productNavigator = productNavigator;
    }

    public string Name => "ShowComponentCadCommandBuilder";

    public IEnumerable<MenuCommand> GetSupportedContextMenuCommands(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<ObjectSelectionItem> objectSelectionItems, MenuCommandDocumentParameters parameters) {
        // Throws when the list is an uninitialized struct, before any count check runs.
        Guard.ThrowIf.Argument.IsStructNotInitialized(objectSelectionItems.IsValid);
        
        if (Support(objectSelectionItems)) {
            yield return new MenuCommand("ELDEZA_SHOW_COMPONENT_IN_PROJECT_MANAGER", Strings.ShowProduct);
        }
    }

    private bool Support(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<ObjectSelectionItem> objectSelectionItems) {
        // Zero items or several items hide the entry; for example, selecting two instances offers
        // no show-product item.
        if (objectSelectionItems.Count != 1) {
            return false;
        }

        if (TryGetAnyLevelProductInstanceViewRepresentation(objectSelectionItems[0], out ProductInstanceViewRepresentation productInstanceViewRepresentation)) {
            // The cast reaches the Id that yields the product instance id passed to the navigator.
            return _productNavigator.CanShowProductForInstance(((SpaceViewRepresentationBase<IProductInstanceData>)productInstanceViewRepresentation).Id.GetProductInstanceId());
        }

        return false;
    }

    private static bool TryGetAnyLevelProductInstanceViewRepresentation(ObjectSelectionItem objectSelectionItem, [MaybeNullWhen(false)] out ProductInstanceViewRepresentation productInstanceViewRepresentation) {
        return SelectionUtils.TryGetSingleAnyLevelViewRepresentation(objectSelectionItem, out productInstanceViewRepresentation);
    }
}
