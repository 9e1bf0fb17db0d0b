using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.ASU.Db.Signals;

/// <summary>
/// Стр-ся текста одного сигнала: имя сигнала, стр-ся его значений (<see cref="AsuSignalRange"/>) и
/// схема подключения.
/// <see cref="IsEmpty"/> — когда все три значения пустые.
/// </summary>
public sealed record AsuSignalText
{
    private const string Separator = ", ";

    private readonly string _name;
    private readonly AsuSignalRange _range;
    private readonly string _connectionScheme;

    /// <summary>
    /// Создаёт текст сигнала.
    /// </summary>
    /// <param name="name">
    /// Имя сигнала. Будет обрезано по краям от пробелов.
    /// </param>
    /// <param name="range">
    /// Стр-ся значений сигнала.
    /// </param>
    /// <param name="connectionScheme">
    /// Обозначение схемы подключения. Будет обрезано по краям от пробелов.
    /// </param>
    public AsuSignalText(
        string name,
        AsuSignalRange range,
        string connectionScheme)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsNull(range, nameof(range));
        Guard.ThrowIf.Argument.IsNull(connectionScheme, nameof(connectionScheme));

        // Trimming means an all-whitespace name counts as empty for IsEmpty and for Caption.
        _name = name.Trim();
        // The range is stored as given, without trimming, because AsuSignalRange trims its own
        // parts in its constructor.
        _range = range;
        _connectionScheme = connectionScheme.Trim();
    }

    /// <summary>
    /// Текст без имени сигнала, без значений и без схемы.
    /// </summary>
    public static AsuSignalText Empty { get; } = new(string.Empty, AsuSignalRange.Empty, string.Empty);

    /// <summary>
    /// Имя сигнала. Пустая строка, если не задано.
    /// </summary>
    public string Name => _name;

    /// <summary>
    /// Стр-ся значений этого сигнала.
    /// </summary>
    public AsuSignalRange Range => _range;

    /// <summary>
    /// Обозначение схемы подключения. Пустая строка, если не задана.
    /// </summary>
    public string ConnectionScheme => _connectionScheme;

    /// <summary>
    /// Имя сигнала, значения, схема — все три — пустые. Тогда <see cref="Caption"/> — пустая строка.
    /// </summary>
    public bool IsEmpty => Name.Length == 0 && Range.IsEmpty && ConnectionScheme.Length == 0;

    /// <summary>
    /// Возвращает копию этого текста с заменой имени, стр-и значений и/или схемы подключения.
    /// Изменяемые параметры с null в значении — оставляют текущее значение без изменений.
    /// А параметры с пустыми строками — задают пустые значения.
    /// </summary>
    /// <param name="name">
    /// Новое имя.
    /// </param>
    /// <param name="range">
    /// Новая стр-ся значений.
    /// </param>
    /// <param name="connectionScheme">
    /// Новое обозначение схемы подключения.
    /// </param>
    /// <returns>
    /// Копия с заданными изменениями.
    /// </returns>
    public AsuSignalText With(
        string name = null!,
        AsuSignalRange range = null!,
        string connectionScheme = null!)
        => new(
            name ?? Name,
            range ?? Range,
            connectionScheme ?? ConnectionScheme);

    /// <summary>
    /// Запись значений в виде текста: «Имя, значения». Например: «PM1, 0,3…24,5 мА».
    /// </summary>
    public string Caption
    {
        get
        {
            // The connection scheme is not part of the caption; it only affects IsEmpty.
            var Values = Range.Text;

            // The separator is added only when both the name and the values are non-empty, so a
            // caption never starts or ends with ", ".
            if (Name.Length == 0 || Values.Length == 0)
                return Name + Values;

            // Example: name "PM1" with range text "0,3…24,5 мА" gives "PM1, 0,3…24,5 мА".
            return Name + Separator + Values;
        }
    }
}
