/*
 * Supplies the Constructions submenu of the CAD context menu for a selection. The host product
 * comes from the first selected item that resolves to a product instance view with DWG view data.
 * The bind, unbind and map items are offered only when such an item exists and its product is not
 * a construction product. The items carry no parameters.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadViewDocuments;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientLogic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.CadInterop.Commands;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadConstructions.CadIntegration.ConstructionsMenu
{
    [MenuCommandBuilder]
    internal sealed class ConstructionsMenuCommandBuilder : ICommandBuilder
    {
        private readonly IConcurrentConstructionProductsProvider _constructionProducts;

        public ConstructionsMenuCommandBuilder(IConcurrentConstructionProductsProvider constructionProducts)
        {
            ThrowIf.Argument.IsNull(constructionProducts, nameof(constructionProducts));
            _constructionProducts = constructionProducts;
        }

        public string Name => "ConstructionsMenuCommandBuilder";

        /// <summary>
        /// This is an iterator, so the argument check and the product lookups run only when the
        /// caller enumerates the result. It yields either no items or all three.
        /// </summary>
        public IEnumerable<MenuCommand> GetSupportedContextMenuCommands(
            ConstantList<ObjectSelectionItem> objectSelectionItems,
            MenuCommandDocumentParameters parameters)
        {
            ThrowIf.Argument.IsStructNotInitialized(objectSelectionItems.IsValid, nameof(objectSelectionItems));

            if (!TryGetHostProductId(objectSelectionItems, out ModelId hostProductId))
                yield break;

            // Only the single host product is tested here, not every selected item. A construction
            // product gets no constructions menu.
            if (_constructionProducts.IsConstructionProduct(hostProductId))
                yield break;

            yield return new MenuCommand(
                "ELDEZA_BIND_TO_CONSTRUCTION",
                Strings.BindToConstructionMenuItem,
                Strings.ConstructionsMenu,
                (IMenuCommandParameters?)null);

            yield return new MenuCommand(
                "ELDEZA_UNBIND_FROM_CONSTRUCTION",
                Strings.UnbindFromConstructionMenuItem,
                Strings.ConstructionsMenu,
                (IMenuCommandParameters?)null);

            yield return new MenuCommand(
                "ELDEZA_MAP_TO_CONSTRUCTION",
                Strings.MapToConstructionMenuItem,
                Strings.ConstructionsMenu,
                (IMenuCommandParameters?)null);
        }

        /// <summary>
        /// The first usable item decides. An item is skipped when it has no view representations,
        /// when its list is empty, or when its first representation lacks DWG view data. Later
        /// items are not looked at once one matches. With no match, the method returns false and
        /// sets ModelId.Null.
        /// </summary>
        private static bool TryGetHostProductId(
            ConstantList<ObjectSelectionItem> objectSelectionItems,
            out ModelId hostProductId)
        {
            foreach (ObjectSelectionItem item in objectSelectionItems)
            {
                if (!SelectionUtils.TryGetAnyLevelViewRepresentations(
                        item,
                        out ConstantList<ProductInstanceViewRepresentation> representations))
                    continue;

                if (representations.IsEmpty)
                    continue;

                if (representations[0].DwgViewDataEntry.GetData() is not { } dwgViewData)
                    continue;

                hostProductId = dwgViewData.ProductId.ModelId;
                return true;
            }

            hostProductId = ModelId.Null;
            return false;
        }
    }
}
