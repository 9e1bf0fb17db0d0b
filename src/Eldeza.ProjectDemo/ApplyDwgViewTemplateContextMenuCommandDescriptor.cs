/*
 * Describes the context-menu entry for applying a Dwg view template, which
 * ApplyDwgViewTemplateContextMenuCommandExecutor names in its attribute: a fixed Id, a
 * RootLocation and a localized name.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

public sealed class ApplyDwgViewTemplateContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "ApplyDwgViewTemplateContextMenuCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Strings.ApplyDwgViewTemplateCommand;

    /// <summary>
    /// This property is expression-bodied, so Images.AddCopy is read on every access instead of
    /// once at construction.
    /// </summary>
    public override Bitmap Icon => Images.AddCopy;
}
