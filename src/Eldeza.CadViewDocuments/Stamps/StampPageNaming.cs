/*
 * Names the pages of a stamp: page 1 keeps the base name, and later pages get a suffix, so page 3
 * of "Sheet" becomes "Sheet_Page3".
 */
using System.ComponentModel;
using System.Globalization;

namespace Eldeza.CadViewDocuments.Stamps;

[Localizable(false)]
internal static class StampPageNaming
{
    private const string PageNumberSeparator = "_Page";

    public static string WithPageNumber(string name, int pageNumber)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        // Page numbers start at 1; zero or a negative number throws.
        Guard.ThrowIf.Argument.NegativeOrZero(pageNumber);

        return pageNumber == 1
            ? name
            : name + PageNumberSeparator + pageNumber.ToString(CultureInfo.InvariantCulture);
    }
}
