namespace Eldeza.Localization;

/// <summary>
/// Gives the localized name of a value of the enumeration it was made for; safe to use from several threads.
/// </summary>
public interface IConcurrentLocalizedConverter
{
    /// <summary>
    /// Gives the localized name of <paramref name="value" />.
    /// </summary>
    /// <param name="value">A value of the converter's enumeration.</param>
    /// <returns>The localized name.</returns>
    string Convert(Enum value);

    /// <summary>
    /// Gives the value of the converter's enumeration whose localized name is <paramref name="name" />, or null when
    /// none is (Eldeza.CadManualTraceRouting.Commands's profile converter reads a picked name back).
    /// </summary>
    Enum? ConvertBack(string name);
}
