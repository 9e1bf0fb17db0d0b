using System.Drawing;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.Product.Gui
{
    /// <summary>
    /// Gives the icon a view is shown with in the given category.
    /// </summary>
    public interface IConcurrentViewIconProvider
    {
        Bitmap GetIcon(IViewData view, CategoryName categoryName);
    }
}
