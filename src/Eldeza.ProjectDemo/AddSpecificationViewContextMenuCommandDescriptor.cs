/*
 * Supplies the fixed metadata of the add-specification context-menu entry: a text identifier, a
 * root menu location, a localized display name and an icon; unlike the descriptors beside it, this
 * class is public.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.ProjectDemo;

public sealed class AddSpecificationViewContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id { get; } = "AddSpecificationViewContextMenuCommand";


    public override ILocation Location { get; } = new RootLocation();


    public override string Name { get; } = Resources.Strings.AddSpecification;


    public override System.Drawing.Bitmap Icon { get; } = ProjectExplorer.Resources.Images.Specification;
}
