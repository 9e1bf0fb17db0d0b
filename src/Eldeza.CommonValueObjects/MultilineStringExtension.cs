using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Extensions for <see cref="MultilineString"/> class.
/// </summary>
public static class MultilineStringExtension
{
    /// <summary>
    /// NewLineChar is a constant, so declaring it after this field does not leave the string empty.
    /// </summary>
    [Localizable(false)] private static readonly string NewLineString = $"{NewLineChar}";
    private const char NewLineChar = '\n';
    private const char TabChar = '\t';

    /// <summary>
    /// Converts a multiline string to a single-line string by replacing series of new line characters with empty string.
    /// </summary>
    /// <param name="string">String to convert.</param>
    public static string ToSingleLineString(this MultilineString @string)
    {
        Guard.ThrowIf.Argument.IsNull(@string);
        
        // Removes every '\n' with nothing between the parts: "a\nb" gives "ab". Any '\r' before a
        // break is kept.
        return @string.Value.Replace(NewLineString, "", StringComparison.Ordinal);
    }
    
    /// <summary>
    /// Converts a multiline string to a single-line string by replacing new line characters with tab characters.
    /// </summary>
    /// <param name="string">String to convert.</param>
    public static string ToSingleLineStringWithLineBreaks(this MultilineString @string)
    {
        Guard.ThrowIf.Argument.IsNull(@string);

        // Puts one tab per '\n', so splitting on tabs recovers the lines unless they contain tabs
        // themselves.
        return @string.Value.Replace(NewLineChar, TabChar);
    }
    
    /// <summary>
    /// Converts a multiline string to a single-line string by replacing new line characters with some separator.
    /// </summary>
    /// <param name="string">String to convert.</param>
    /// <param name="separator">Separator.</param>
    public static string ToSingleLineStringWithSeparator(this MultilineString @string, string separator)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(@string);
        
        return @string.Value.Replace(NewLineString, separator, StringComparison.Ordinal);
    }
    
    /// <summary>
    /// Converts a multiline string to list of strings.
    /// </summary>
    /// <param name="string">String to convert.</param>
    public static IReadOnlyList<string> ToListString(this MultilineString @string)
    {
        Guard.ThrowIf.Argument.IsNull(@string);

        // Empty entries are kept: "a\n\nb" gives three items, an empty value gives one empty item,
        // and a trailing break adds an empty last item.
        return @string.Value.Split(NewLineChar).ToList();
    }
    
    /// <summary>
    /// Converts list of strings to a multiline string.
    /// </summary>
    /// <param name="strings">The enumerable of strings.</param>
    public static MultilineString ToMultilineString(this IEnumerable<string> strings)
    {
        Guard.ThrowIf.Argument.IsNull(strings);

        // Inverse of ToListString: joining its result gives back the original text. Null items
        // become empty lines.
        return new MultilineString(string.Join(NewLineString, strings));
    }
}
