/*
 * Orders column values by their text, comparing the Value strings of two ColumnValue items with
 * the string-with-numbers helper under case-insensitive ordinal rules and rejecting null strings.
 */
using Eldeza.TableView.DataProvider.Data;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.StringFormatUtils;

namespace Eldeza.TableView.DataProvider;

internal sealed class ColumnValueComparer {
    public int Compare(ColumnValue x, ColumnValue y) {
        return Compare(x.Value, y.Value);
    }

    public int Compare(string x, string y) {
        Guard.ThrowIf.Argument.IsNull(x);
        Guard.ThrowIf.Argument.IsNull(y);
        
        return StringWithNumbersComparerHelper.Compare(x, y, StringComparison.OrdinalIgnoreCase);
    }
}
