/*
 * Describes the Project Explorer context-menu entry for adding a product instance: its Id,
 * placement at the menu root, localized name and icon, to which the executor is bound.
 */
using System.Drawing;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.CadProjectDemo.Commands;

public sealed class AddProductInstanceContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
   public override string Id => "AddProductInstanceCommand";

   public override ContextMenu.ILocation Location { get; } = new ContextMenu.RootLocation();

   public override string Name { get; } = Strings.AddNewProductInstance;

   public override Bitmap Icon { get; } = Images.AddNewElement;
}
