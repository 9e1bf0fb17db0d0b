using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Holds the escape pairs used to map between visible escape letters and the characters they stand
/// for.
/// </summary>
internal static class StringExtensions
{
    // ReSharper disable once CommentTypo
    // https://learn.microsoft.com/en-us/dotnet/csharp/language-reference/language-specification/lexical-structure#escape-sequences
    private const char BackSlash = '\\';

    private static readonly ConstantDictionary<char, char> VisibleSymbolsToSpecialSymbols = ConstantDictionary.Create(
        (BackSlash, BackSlash),
        ('n', '\n'),
        ('t', '\t'));

    /// <summary>
    /// The reverse map is valid only while the forward values are distinct; a duplicate value would
    /// break the inversion.
    /// </summary>
    private static readonly ConstantDictionary<char, char> SpecialSymbolsToVisibleSymbols = VisibleSymbolsToSpecialSymbols
        .ToConstantDictionary(static pair => pair.Value, static pair => pair.Key);

    /// <summary>
    /// Writes each special symbol as its visible escape, e.g. a line break as "\n" and a back
    /// slash as "\\", so the text can be edited on one line.
    /// </summary>
    public static string ReplaceSpecialSymbolsWithStringRepresentations(this string text)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));

        var builder = new System.Text.StringBuilder(text.Length);
        foreach (var symbol in text)
        {
            if (SpecialSymbolsToVisibleSymbols.TryGetValue(symbol, out var visibleSymbol))
            {
                builder.Append(BackSlash).Append(visibleSymbol);
            }
            else
            {
                builder.Append(symbol);
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Turns each known escape back into its special symbol; a back slash that starts no known
    /// escape is kept as written.
    /// </summary>
    public static string ReplaceStringRepresentationsWithSpecialSymbolsWherePossible(this string text)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));

        var builder = new System.Text.StringBuilder(text.Length);
        for (var index = 0; index < text.Length; index++)
        {
            if (text[index] == BackSlash && index + 1 < text.Length &&
                VisibleSymbolsToSpecialSymbols.TryGetValue(text[index + 1], out var specialSymbol))
            {
                builder.Append(specialSymbol);
                index++;
                continue;
            }

            builder.Append(text[index]);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Finds the first back slash that starts no known escape (a trailing one included) and gives
    /// it with the symbol after it.
    /// </summary>
    public static bool TryGetFirstInvalidStringRepresentationOfSpecialSymbol(this string text, out string invalidRepresentation)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));

        for (var index = 0; index < text.Length; index++)
        {
            if (text[index] != BackSlash)
            {
                continue;
            }

            if (index + 1 < text.Length && VisibleSymbolsToSpecialSymbols.ContainsKey(text[index + 1]))
            {
                index++;
                continue;
            }

            invalidRepresentation = text.Substring(index, Math.Min(2, text.Length - index));
            return true;
        }

        invalidRepresentation = string.Empty;
        return false;
    }
}
