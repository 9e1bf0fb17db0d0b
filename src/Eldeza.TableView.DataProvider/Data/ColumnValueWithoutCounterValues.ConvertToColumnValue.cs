/*
 * Builds a column's final text by replacing each counter placeholder in the mask with that
 * counter's current value from the provider.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace Eldeza.TableView.DataProvider.Data;

internal readonly partial struct ColumnValueWithoutCounterValues
{
    private static readonly Regex CounterPlaceholderRegex = new("{" + TableViewMaskConstants.CounterPrefix + "\\.(\\d+)}");

    /// <summary>
    /// Подставляет в маску значения счётчиков: <c>{c.N}</c> — значение N-го счётчика столбца.
    /// </summary>
    internal ColumnValue ConvertToColumnValue(ICounterValueProvider counterValueProvider)
    {
        Guard.ThrowIf.Argument.IsNull(counterValueProvider, nameof(counterValueProvider));

        // The field is copied to a local because a lambda inside a struct cannot capture this.
        var counters = _counters;
        // Example: a placeholder with index 1 reads counters[1]; if that counter holds 7, the
        // placeholder becomes "7", formatted with the invariant culture.
        var value = CounterPlaceholderRegex.Replace(_mask, match =>
            counterValueProvider.GetValue(counters[int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture)])
                                .ToString(CultureInfo.InvariantCulture));

        return new ColumnValue(_columnId, value);
    }
}
