namespace Eldeza.Localization;

/// <summary>
/// Gives the localized name of an enumeration value; safe to use from several threads.
/// </summary>
/// <typeparam name="TEnum">The enumeration.</typeparam>
public interface IConcurrentLocalizeConverter<in TEnum>
    where TEnum : struct, Enum
{
    /// <summary>
    /// Gives the localized name of <paramref name="value" />.
    /// </summary>
    /// <param name="value">The enumeration value.</param>
    /// <returns>The localized name.</returns>
    string Convert(TEnum value);
}
