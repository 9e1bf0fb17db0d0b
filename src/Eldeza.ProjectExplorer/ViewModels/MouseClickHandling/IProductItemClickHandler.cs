using System.Threading.Tasks;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;

/// <summary>
/// What a double click on a product item of the tree does.
/// </summary>
public interface IProductItemClickHandler
{
    /// <summary>
    /// Acts on the double clicked product item.
    /// </summary>
    Task ExecuteAsync(ProductItem productItem);
}
