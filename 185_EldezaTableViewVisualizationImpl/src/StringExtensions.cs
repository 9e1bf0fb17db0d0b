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
}
