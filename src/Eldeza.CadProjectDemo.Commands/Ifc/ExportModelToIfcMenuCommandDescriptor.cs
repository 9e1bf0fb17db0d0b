/*
 * Describes the Project Explorer context-menu entry for exporting a model to IFC: a fixed command
 * id, a root menu location, and a localized name and icon taken from resources.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal sealed class ExportModelToIfcMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "ExportModelToIfcMenuCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Resources.Strings.ExportModelToIFC;

    public override System.Drawing.Bitmap Icon { get; } = Resources.Images.ExportModelToIFC;
}
