/*
 * Describes the project explorer context menu entry for capturing a table template, with a fixed
 * identifier, a root location, and a localized name and icon.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.Tables;

public sealed class CaptureTableTemplateContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "CaptureTableTemplateContextMenuCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Strings.CaptureTableTemplate;

    public override Bitmap Icon { get; } = Images.CaptureTableTemplate;
}
