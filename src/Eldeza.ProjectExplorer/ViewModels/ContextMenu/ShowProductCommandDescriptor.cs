/*
 * Describes the context-menu entry that shows a product in the project manager, with a fixed id,
 * root placement, an icon and a localized name.
 */
using System.Drawing;
using Eldeza.ContextMenu;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class ShowProductCommandDescriptor : IProductStructureContextMenuCommandDescriptor
{
    public string Id => "ShowComponentInProjectManagerCommand";

    public ILocation Location { get; } = new RootLocation();

    public Bitmap Icon => Eldeza.ProductViewsNavigation.Resources.Images.Show;

    public string Name { get; } = Eldeza.ProductViewsNavigation.Resources.Strings.ShowProduct;
}
