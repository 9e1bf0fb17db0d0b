/*
 * Splits text into rows on CRLF and cells on tabs, dropping rows whose cells are all empty, such
 * as the empty row after a trailing CRLF.
 */
namespace Eldeza.Windows.Input;

internal static class TableParser
{
    private const string RowSeparator = "\r\n";
    private const char ColumnSeparator = '\t';

    internal static IReadOnlyList<IReadOnlyList<string>> Parse(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);

        return text.Split(RowSeparator)
                   .Select(row => row.Split(ColumnSeparator))
                   .Where(row => row.Any(cell => cell.Length > 0))
                   .ToList();
    }
}
