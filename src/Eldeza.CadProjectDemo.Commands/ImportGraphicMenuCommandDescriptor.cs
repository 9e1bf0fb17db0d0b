/*
 * Project Explorer context-menu entry for importing graphics from a file. It shares the
 * ImportGraphicLocation submenu with the mesh-from-entity entry, because both descriptors create
 * that location.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.CadProjectDemo.Commands;

internal sealed class ImportGraphicMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override String Id => "ImportGraphicMenuCommand";
    public override ILocation Location { get; } = new ImportGraphicLocation();
    public override String Name { get; } = Strings.FromFile;
    public override Bitmap Icon { get; } = Eldeza.CadProjectDemo.Commands.Resources.Images.ImportGraphicsFromFile;
}
