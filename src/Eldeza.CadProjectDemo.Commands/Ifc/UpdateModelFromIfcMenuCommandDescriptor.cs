/*
 * Describes the project explorer context menu entry for updating from IFC. It has a fixed id, a
 * root location, and a localized name and icon that are read from resources once per descriptor
 * instance.
 */
using Eldeza.CadProjectDemo.Commands.Resources;
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal sealed class UpdateModelFromIfcMenuCommandDescriptor :
    ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "UpdateModelFromIfcMenuCommand";
    public override ILocation Location { get; } = new RootLocation();
    public override string Name { get; } = Strings.UpdateModelFromIFC;
    public override Bitmap Icon { get; } = Images.UpdateModelFromIFC;
}
