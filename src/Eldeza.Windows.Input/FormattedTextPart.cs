using System.Windows.Documents;

namespace Eldeza.Windows.Input;

using Text = System.Windows.Documents.Run;

/// <summary>
/// An immutable part of an <see cref="FormattedText"/>.
/// </summary>
/// <param name="Text">The <see cref="Text"/> of this <see cref="FormattedTextPart"/>.</param>
/// <param name="Format">The <see cref="TextFormat"/> of specified <paramref name="Text"/>.</param>
public sealed record FormattedTextPart(string Text, TextFormat Format = TextFormat.None)
{
    /// <summary>
    /// Converts this object to a WPF <see cref="Inline"/>.
    /// </summary>
    public Text GetInline() => TextFormatter.GetInline(Text, Format);
}
