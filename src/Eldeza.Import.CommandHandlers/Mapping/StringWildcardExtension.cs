/*
 * Matches strings against wildcard patterns, ignoring case and over the whole string. It does this
 * by turning the pattern into an anchored regular expression on every call.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Eldeza.Import.CommandHandlers.Mapping;

internal static class StringWildcardExtension
{
    public static bool IsMatchWithWildcard(this string? value, string pattern)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(pattern);
        var regex = WildcardToRegex(pattern);

        return Regex.IsMatch(value, regex, RegexOptions.IgnoreCase);
    }

    private static string WildcardToRegex(string wildcard)
    {
        var regex = new StringBuilder();

        for (var i = 0; i < wildcard.Length; i++)
        {
            var currentCharacter = wildcard[i];

            // Only \*, \? and \\ are escapes. A backslash before any other character, or at the
            // end, is kept as a literal backslash, so "a\*b" matches only "a*b" while "\d" matches
            // a backslash followed by d.
            if (currentCharacter == '\\' && i < wildcard.Length - 1)
            {
                // Дополнительно обрабатывам возможный экранированный символ
                switch (wildcard[i + 1])
                {
                    case '*':
                        regex.Append("\\*");
                        i++;
                        continue;

                    case '?':
                        regex.Append("\\?");
                        i++;
                        continue;

                    case '\\':
                        regex.Append("\\\\");
                        i++;
                        continue;
                }
            }

            regex.Append(WildcardToRegex(currentCharacter));
        }

        return $"^{regex}$";
    }

    private static string WildcardToRegex(char wildcardCharacter)
    {
        // An asterisk matches any run of characters including none, and a question mark matches
        // exactly one character; everything else is escaped, so "Wall*" matches both "WALL" and
        // "wall-01".
        return wildcardCharacter switch
        {
            '*' => ".*",
            '?' => ".",
            _ => Regex.Escape(wildcardCharacter.ToString())
        };
    }
}
