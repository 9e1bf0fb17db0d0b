/*
 * Orders products with views by name alone, ignoring case; both view builders sort their lists
 * with it.
 */
using Prisarix.Common.StringFormatUtils;

namespace Eldeza.ProductCategorization.Ui;

internal sealed class DefaultCategorizedProductWithViewsComparer : IComparer<CategorizedProductWithViews>
{
    public int Compare(CategorizedProductWithViews x, CategorizedProductWithViews y)
    {
        // Identifiers, category and IsEnabled are ignored, so two entries with equal names compare
        // as 0.
        return StringWithNumbersComparerHelper.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
    }
}
