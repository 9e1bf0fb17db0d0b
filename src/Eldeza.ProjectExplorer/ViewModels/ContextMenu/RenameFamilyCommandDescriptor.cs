/*
 * Describes the rename family menu entry: a fixed identifier, a root location, a localized name
 * and the edit icon. The rename family executor's attribute names this type.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class RenameFamilyCommandDescriptor : IFamilyContextMenuCommandDescriptor
{
    public string Id => "RenameFamilyCommand";

    public ILocation Location { get; } = new RootLocation();

    public string Name { get; } = Strings.RenameFamily;

    public Bitmap Icon { get; } = Images.Edit16;
}
