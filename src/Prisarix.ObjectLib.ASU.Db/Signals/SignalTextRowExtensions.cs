using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.ASU.Db.Signals;

/// <summary>
/// Переход от Данных строки (<see cref="ISignalTextRow"/>) к стр-е сигнала (<see cref="AsuSignalText"/>) и
/// обратно.
/// </summary>
public static class SignalTextRowExtensions
{
    /// <summary>
    /// Сигнал этой строки. <see cref="AsuSignalText"/> собирается при чтении.
    /// </summary>
    /// <param name="row">
    /// Строка окна-Данных.
    /// </param>
    /// <returns>
    /// Копия по строке.
    /// </returns>
    public static AsuSignalText ToSignalText(this ISignalTextRow row)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));

        // Each part goes through the constructors, so the returned text holds trimmed values even
        // when the row fields contain spaces.
        return new(
            row.SignalName,
            new(row.LowerLimit, row.UpperLimit, row.MeasureUnit),
            row.ConnectionScheme);
    }

    /// <summary>
    /// Записывает сигнал в стр-и полями Данных: имя, пределы, единица, схема.
    /// </summary>
    /// <param name="row">
    /// Строка окна-Данных.
    /// </param>
    /// <param name="text">
    /// Сигнал.
    /// </param>
    public static void TakeText(
        this ISignalTextRow row,
        AsuSignalText text)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));

        // The row receives the already-trimmed values, so reading it back with ToSignalText gives
        // an equal record.
        row.SignalName = text.Name;
        row.LowerLimit = text.Range.LowerLimit;
        row.UpperLimit = text.Range.UpperLimit;
        row.MeasureUnit = text.Range.MeasureUnit;
        row.ConnectionScheme = text.ConnectionScheme;
    }
}
