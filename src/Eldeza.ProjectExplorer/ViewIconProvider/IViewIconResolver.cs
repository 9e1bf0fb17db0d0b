/*
 * Declares a lookup that tries to find a view's bitmap icon within a category; the icon may be
 * null when it returns false.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.ProjectExplorer.ViewIconProvider
{
    internal interface IViewIconResolver
    {
        bool TryResolve(IViewData view, CategoryName categoryName, [MaybeNullWhen(false)] out Bitmap icon);
    }
}
