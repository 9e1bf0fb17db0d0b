/*
 * Finds the first positive whole number written inside round brackets in a piece of text, so "Name
 * (12)" yields 12.
 */
using System.Globalization;

namespace Eldeza.CadTableView;

internal static class StampFieldMark
{
    private const char OpeningBracket = '(';
    private const char ClosingBracket = ')';

    public static bool TryParseFirst(string text, out int marker)
    {
        Guard.ThrowIf.Argument.IsNull(text);

        var cellText = text.AsSpan();
        int openingIndex = cellText.IndexOf(OpeningBracket);
        // Each pass drops everything up to and including the current '(' and then looks for the
        // next ')'. For "(a)(0)(7)", "a" fails, "0" fails because it is not positive, and "7" is
        // returned. For "((3)", the text "(3" fails first, then "3" succeeds.
        while (openingIndex >= 0)
        {
            cellText = cellText[(openingIndex + 1)..];
            int closingIndex = cellText.IndexOf(ClosingBracket);
            // A '(' with no ')' after it ends the search with false.
            if (closingIndex < 0)
                break;

            if (TryParseNumber(cellText[..closingIndex], out marker))
                return true;

            openingIndex = cellText.IndexOf(OpeningBracket);
        }

        marker = 0;
        return false;
    }

    /// <summary>
    /// NumberStyles.None rejects signs, spaces and separators, so "+5", " 5" and "1,000" fail. Zero
    /// fails, and so does a value that overflows int.
    /// </summary>
    private static bool TryParseNumber(ReadOnlySpan<char> text, out int number)
        => int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out number)
            && number > 0;
}
