/*
 * Extension methods that turn a name into formatted text, substituting a shared italic Untitled
 * part when the name is empty or only whitespace; null input throws.
 */
using Eldeza.WPF.Controls.Resources;
using Eldeza.Windows.Input;
using Prisarix.Guard;

namespace Eldeza.WPF.Controls;

public static class PossiblyEmptyNameToFormattedTextHelper
{
    private static readonly FormattedTextPart Untitled = new FormattedTextPart(Strings.Untitled, TextFormat.Italic);

    public static FormattedText PossiblyEmptyNameToFormattedText(this string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        return !string.IsNullOrWhiteSpace(name) ? new FormattedText(name) : new FormattedText(Untitled);
    }

    public static FormattedTextPart PossiblyEmptyNameToFormattedTextPart(this string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        return !string.IsNullOrWhiteSpace(name) ? new FormattedTextPart(name) : Untitled;
    }

    /// <summary>
    /// Returns the same instance when its text is not blank. For example, a FormattedText whose
    /// text is "  " is replaced by the italic Untitled text.
    /// </summary>
    public static FormattedText PossiblyEmptyNameToFormattedText(this FormattedText? formattedName)
    {
        Guard.ThrowIf.Argument.IsNull(formattedName);

        return !string.IsNullOrWhiteSpace(formattedName.Text) ? formattedName : new FormattedText(Untitled);
    }
}
