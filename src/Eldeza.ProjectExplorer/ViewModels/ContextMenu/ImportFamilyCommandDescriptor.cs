/*
 * Describes the import family menu entry: a fixed identifier, a root location, a localized name
 * and the import icon. The import family executor's attribute names this type.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class ImportFamilyCommandDescriptor : IFamilyContextMenuCommandDescriptor
{
    public string Id => "ImportFamilyCommand";

    public ILocation Location { get; } = new RootLocation();

    public string Name { get; } = Strings.ImportFamily;

    public Bitmap Icon { get; } = Images.Import16;
}
