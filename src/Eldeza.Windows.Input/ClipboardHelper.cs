using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Windows.Input;

public static class ClipboardHelper
{
    /// <summary>
    /// If the clipboard contains data and this data is formatted as table, parses the data into table items and returns them.
    /// </summary>
    public static bool TryParseTable([MaybeNullWhen(returnValue: false)] out IReadOnlyList<IReadOnlyList<string>> table)
    {
        // The table is only parsed when text could be read; otherwise the out value is null and
        // the result is false.
        if (SafeClipboard.TryGetText(out string clipboardContent))
        {
            // Any text that can be read counts as a table here; how rows and cells are split is
            // left to TableParser.
            table = TableParser.Parse(clipboardContent);
            return true;
        }

        table = null;
        return false;
    }
}
