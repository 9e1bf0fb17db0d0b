/*
 * Builds a shared numeric format string that shows up to three decimals without trailing zeros and
 * writes zero as plain 0.
 */
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common;

namespace Eldeza.ValueObjectsFormat;

public static class ValueObjectsFormatter
{
    /// <summary>
    /// Each '#' is an optional digit, so 1.5 prints as "1.5" and 2.12345 as "2.123".
    /// </summary>
    private const string DigitsAfterPoint = "###";
    /// <summary>
    /// Общая спецификация формата
    /// </summary>
    public const string CommonSpecifier = "0." + DigitsAfterPoint + ";-0." + DigitsAfterPoint + ";0";

    /// <summary>
    /// Общий формат
    /// </summary>
    public const string CommonFormat = "{0:" + CommonSpecifier + "}";
}
