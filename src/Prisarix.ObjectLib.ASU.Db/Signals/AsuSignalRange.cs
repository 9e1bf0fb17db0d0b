using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.ASU.Db.Signals;

/// <summary>
/// Стр-ся значений сигнала: нижний и верхний пределы, разделённые диапазоном «…», и единица измерения.
/// Отсутствующий предел хранится как пустая строка.
/// </summary>
public sealed record AsuSignalRange
{
    private const string Between = "…";
    private const string BeforeUnit = " ";

    private readonly string _lowerLimit;
    private readonly string _upperLimit;
    private readonly string _measureUnit;

    /// <summary>
    /// Создаёт стр-ю значений сигнала.
    /// </summary>
    /// <param name="lowerLimit">
    /// Нижний предел. Будет обрезан по краям от пробелов.
    /// </param>
    /// <param name="upperLimit">
    /// Верхний предел. Будет обрезан по краям от пробелов.
    /// </param>
    /// <param name="measureUnit">
    /// Единица измерения. Будет обрезана по краям от пробелов.
    /// </param>
    public AsuSignalRange(
        string lowerLimit,
        string upperLimit,
        string measureUnit)
    {
        // Null is rejected here, so an absent part is always stored as an empty string; With
        // relies on this when it treats null as "keep the current value".
        Guard.ThrowIf.Argument.IsNull(lowerLimit, nameof(lowerLimit));
        Guard.ThrowIf.Argument.IsNull(upperLimit, nameof(upperLimit));
        Guard.ThrowIf.Argument.IsNull(measureUnit, nameof(measureUnit));

        // Trimming here means an all-whitespace limit becomes empty and counts as not set for
        // IsEmpty, HasBothLimits and Text.
        _lowerLimit = lowerLimit.Trim();
        _upperLimit = upperLimit.Trim();
        _measureUnit = measureUnit.Trim();
    }

    /// <summary>
    /// Стр-ся без пределов.
    /// </summary>
    public static AsuSignalRange Empty { get; } = new(string.Empty, string.Empty, string.Empty);

    /// <summary>
    /// Нижний предел. Пустая строка, если не задан.
    /// </summary>
    public string LowerLimit => _lowerLimit;

    /// <summary>
    /// Верхний предел. Пустая строка, если не задан.
    /// </summary>
    public string UpperLimit => _upperLimit;

    /// <summary>
    /// Единица измерения. Пустая строка, если не задана.
    /// </summary>
    public string MeasureUnit => _measureUnit;

    /// <summary>
    /// Все три — <see cref="LowerLimit"/>, <see cref="UpperLimit"/> и <see cref="MeasureUnit"/> —
    /// пустые строки. Тогда <see cref="Text"/> — пустая строка.
    /// </summary>
    public bool IsEmpty => LowerLimit.Length == 0 && UpperLimit.Length == 0 && MeasureUnit.Length == 0;

    /// <summary>
    /// Заданы оба предела — нижний и верхний — и они разделятся диапазоном «…» в записи <see cref="Text"/>.
    /// </summary>
    public bool HasBothLimits => LowerLimit.Length > 0 && UpperLimit.Length > 0;

    /// <summary>
    /// Возвращает копию этого стр-я с заменой нижнего предела, верхнего предела и/или единицы измерения.
    /// Изменяемые параметры с null в значении — оставляют текущее значение без изменений.
    /// А параметры с пустыми строками — задают пустые значения.
    /// </summary>
    /// <param name="lowerLimit">
    /// Новый нижний предел.
    /// </param>
    /// <param name="upperLimit">
    /// Новый верхний предел.
    /// </param>
    /// <param name="measureUnit">
    /// Новая единица измерения.
    /// </param>
    /// <returns>
    /// Копия с заданными изменениями.
    /// </returns>
    public AsuSignalRange With(
        string lowerLimit = null!,
        string upperLimit = null!,
        string measureUnit = null!)
        => new(
            lowerLimit ?? LowerLimit,
            upperLimit ?? UpperLimit,
            measureUnit ?? MeasureUnit);

    /// <summary>
    /// Запись значений в виде текста: «нижний…верхний ед.», «верхний ед.», «нижний», «ед.»
    /// и совсем пусто.
    /// </summary>
    public string Text
    {
        get
        {
            // Both limits are joined by the range sign only when both are set; otherwise whichever
            // single limit exists is used on its own. Example: "0,3" and "24,5" give "0,3…24,5",
            // while "" and "24,5" give "24,5".
            var Range = LowerLimit.Length > 0 && UpperLimit.Length > 0
                ? LowerLimit + Between + UpperLimit
                : LowerLimit + UpperLimit;

            // The space before the unit is added only when there is both a range and a unit, so a
            // lone unit or a lone range never carries a stray leading or trailing space.
            if (Range.Length == 0 || MeasureUnit.Length == 0)
                return Range + MeasureUnit;

            // Example: limits "0,3" and "24,5" with unit "мА" give "0,3…24,5 мА".
            return Range + BeforeUnit + MeasureUnit;
        }
    }
}
