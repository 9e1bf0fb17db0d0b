/*
 * Describes the remove element entry for product structure menus: a fixed identifier, a root
 * location, a localized name and the delete icon.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class RemoveElementFromComponentCommandDescriptor : IProductStructureContextMenuCommandDescriptor
{
    public string Id => "RemoveElementFromComponentCommand";

    public ILocation Location { get; } = new RootLocation();

    public string Name { get; } = Strings.RemoveElement;

    public Bitmap Icon { get; } = Images.Delete;
}
