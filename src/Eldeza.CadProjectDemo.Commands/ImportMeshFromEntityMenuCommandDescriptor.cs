/*
 * Project Explorer context-menu entry for extracting meshes from drawing entities. It sits under
 * the same import-graphic submenu as the from-file entry.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.CadProjectDemo.Commands;

internal sealed class ImportMeshFromEntityMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override String Id => "ImportMeshFromEntityMenuCommand";
    public override ILocation Location { get; } = new ImportGraphicLocation();
    public override String Name { get; } = Strings.ExtractMeshFromEntities;
    public override Bitmap Icon { get; } = Eldeza.CadProjectDemo.Commands.Resources.Images.ImportGraphicsFromDwg;
}
