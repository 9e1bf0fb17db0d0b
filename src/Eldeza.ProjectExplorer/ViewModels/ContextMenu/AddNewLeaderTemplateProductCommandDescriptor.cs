/*
 * Describes the leader template creation entry at the root location, with its localized caption
 * and icon. Its Id string reads AddNewLeaderTemplateComponentCommand, not the class name, so
 * search for that string.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class AddNewLeaderTemplateProductCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id
        => "AddNewLeaderTemplateComponentCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Eldeza.Editor.Basic.Events.Resources.Strings.CreateLeaderTemplate;

    public override System.Drawing.Bitmap Icon { get; } = Images.AddNewLeaderTemplateComponent;
}
