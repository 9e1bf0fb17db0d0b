namespace Eldeza.Windows.Input;

/// <summary>
/// How a part of a <see cref="FormattedText"/> is shown.
/// </summary>
public enum TextFormat
{
    None,

    Italic
}
