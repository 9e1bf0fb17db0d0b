using System.Runtime.InteropServices;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
///     Определяет вес линии ячейки таблицы, границы ячейки или содержимого текста.
/// </summary>
[StructLayout(LayoutKind.Auto)]
public readonly record struct TableLineWeight : IEquatable<TableLineWeight>
{
    /// <summary>
    /// Index range accepted by ByParametricLineType; indices outside 1 to 9 are rejected there.
    /// </summary>
    private const int MinParametricLineTypeIndex = 1;
    private const int MaxParametricLineTypeIndex = 9;

    /// <summary>
    /// Source says how Value is read; for named sources other than Explicit and
    /// ByParametricLineType the value is always zero.
    /// </summary>
    private readonly TableLineWeightSource _source;
    private readonly int _value;

    /// <summary>
    /// Private so every instance comes from a named source or a validated factory;
    /// default(TableLineWeight) bypasses this and holds the zero enum value with zero.
    /// </summary>
    private TableLineWeight(TableLineWeightSource source, int value)
    {
        _source = source;
        _value = value;
    }

    /// <summary>
    ///     Без линии.
    /// </summary>
    public static TableLineWeight NoLine
        => new(TableLineWeightSource.NoLine, 0);

    /// <summary>
    ///     Задан по слою.
    /// </summary>
    public static TableLineWeight ByLayer
        => new(TableLineWeightSource.ByLayer, 0);

    /// <summary>
    ///     Задан по блоку.
    /// </summary>
    public static TableLineWeight ByBlock
        => new(TableLineWeightSource.ByBlock, 0);

    /// <summary>
    ///     Задан по типу линии.
    /// </summary>
    public static TableLineWeight ByLineType
        => new(TableLineWeightSource.ByLineType, 0);

    /// <summary>
    ///     Задан по настройкам таблицы.
    /// </summary>
    public static TableLineWeight ByTableSettings
        => new(TableLineWeightSource.ByTableSettings, 0);

    /// <summary>
    ///     По умолчанию.
    /// </summary>
    public static TableLineWeight ByDefault
        => new(TableLineWeightSource.ByDefault, 0);

    /// <summary>
    ///     Задан по стилю.
    /// </summary>
    public static TableLineWeight ByStyle
        => new(TableLineWeightSource.ByStyle, 0);

    /// <summary>
    ///     Возвращает источник веса линии.
    /// </summary>
    public TableLineWeightSource Source
        => _source;

    /// <summary>
    ///     Возвращает значение веса линии.
    /// </summary>
    public int Value
        => _value;

    /// <summary>
    ///     Создает вес линии с заданным значением источника <see cref="TableLineWeightSource.Explicit"/>.
    /// </summary>
    /// <param name="hundredthsOfMillimeter">
    ///     Вес линии в сотых долях миллиметра.
    /// </param>
    /// <returns>
    ///     Новый заданный вес линии.
    /// </returns>
    /// <remarks>
    ///     Примеры допустимых весов линий: 0, 5, 9, 13, 15, 18, 20, 25, 30, 35, 40, 50, 53,
    ///     60, 70, 80, 90, 100, 106, 120, 140, 158, 200, 211
    /// </remarks>
    public static TableLineWeight Explicit(int hundredthsOfMillimeter)
    {
        // Zero is accepted; the listed weights are examples only and no check limits input to
        // them.
        Guard.ThrowIf.Argument.Negative(hundredthsOfMillimeter);

        // Value holds hundredths of a millimetre here, so 25 means 0.25 mm.
        return new TableLineWeight(TableLineWeightSource.Explicit, hundredthsOfMillimeter);
    }

    /// <summary>
    ///     Создает вес линии с заданным значением источника
    ///     <see cref="TableLineWeightSource.ByParametricLineType"/>.
    /// </summary>
    /// <param name="index">
    ///     Значение, указывающее позицию типа линии в параметрическом типе линии
    ///     таблицы (1–9).
    /// </param>
    /// <returns>
    ///     Новый заданный вес линии.
    /// </returns>
    public static TableLineWeight ByParametricLineType(int index)
    {
        // Both bounds are inclusive, so 1 and 9 pass and 0 or 10 throw.
        Guard.ThrowIf.Argument.OutOfRange(index, MinParametricLineTypeIndex, MaxParametricLineTypeIndex);

        // Here Value is a position in the parametric line type, not a thickness.
        return new TableLineWeight(TableLineWeightSource.ByParametricLineType, index);
    }
}
