/*
 * Describes a project explorer tree item context menu command by its identifier, localized label,
 * root menu location and two-dimensional view icon. The localized Strings alias is chosen over the
 * explorer's own resources so the label comes from this project.
 */
namespace Eldeza.CadProjectDemo.Commands;

using System.Drawing;
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Images = Eldeza.ProjectExplorer.Resources.Images;
using Strings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

internal sealed class BuildProjectionContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "BuildProjectionContextMenuCommand";

    public override string Name => Strings.BuildProjection;

    public override ILocation Location { get; } = new RootLocation();

    public override Bitmap Icon { get; } = Images._2dView;
}
