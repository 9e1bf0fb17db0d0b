using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
///     Описывает изменения, которые надо внести в существующие стили ячеек таблицы.
/// </summary>
public sealed record TableCellStyleOverride
{
    /// <summary>
    ///     Возвращает или задает имя стиля текста.
    /// </summary>
    /// <returns>
    ///     Имя стиля текста или <see langword="null" />.
    /// </returns>
    public string? TextStyleName { get; init; }

    /// <summary>
    ///     Возвращает или задает высоту текста.
    /// </summary>
    /// <returns>
    ///     Высота текста или <see langword="null" />.
    /// </returns>
    public Distance? TextHeight { get; init; }

    /// <summary>
    ///     Возвращает или задает горизонтальное выравнивание.
    /// </summary>
    /// <returns>
    ///     Горизонтальное выравнивание или <see langword="null" />.
    /// </returns>
    public TableHorizontalAlignment? HorizontalAlignment { get; init; }

    /// <summary>
    ///     Возвращает или задает вертикальное выравнивание.
    /// </summary>
    /// <returns>
    ///     Вертикальное выравнивание или <see langword="null" />.
    /// </returns>
    public TableVerticalAlignment? VerticalAlignment { get; init; }

    /// <summary>
    ///     Возвращает или задает горизонтальное вписывание.
    /// </summary>
    /// <returns>
    ///     Горизонтальное вписывание или <see langword="null" />.
    /// </returns>
    public TableHorizontalFit? HorizontalFit { get; init; }

    /// <summary>
    ///     Возвращает или задает вертикальное вписывание.
    /// </summary>
    /// <returns>
    ///     Вертикальное вписывание или <see langword="null" />.
    /// </returns>
    public TableVerticalFit? VerticalFit { get; init; }

    /// <summary>
    ///     Возвращает или задает цвет текста.
    /// </summary>
    /// <returns>
    ///     Цвет текста или <see langword="null" />.
    /// </returns>
    public TableCellColor? TextColor { get; init; }

    /// <summary>
    ///     Возвращает или задает цвет заливки текста.
    /// </summary>
    /// <returns>
    ///     Цвет заливки текста или <see langword="null" />.
    /// </returns>
    /// <remarks>
    ///     Предоставляется только пользовательский интерфейс,
    ///     соответствующий Visual LISP, для доступа к заливке карт.
    /// </remarks>
    public TableCellColor? FillColor { get; init; }

    /// <summary>
    ///     Возвращает или задает левую границу ячейки таблицы.
    /// </summary>
    /// <returns>
    ///     Левая граница ячейки таблицы или <see langword="null" />.
    /// </returns>
    /// <remarks>
    ///     Пользовательский интерфейс, соответствующий Visual LISP
    ///     не подерживает значение <see cref="TableCellBorderVisibility.NotOverwritten"/>
    ///     в свойстве <see cref="TableCellBorder.Visibility"/>, но в документации
    ///     оно указано.
    /// </remarks>
    public TableCellBorder? LeftBorder { get; init; }

    /// <summary>
    ///     Возвращает или задает верхнюю границу ячейки таблицы.
    /// </summary>
    /// <returns>
    ///     Верхняя граница ячейки таблицы или <see langword="null" />.
    /// </returns>
    /// <remarks>
    ///     Пользовательский интерфейс, соответствующий Visual LISP
    ///     не подерживает значение <see cref="TableCellBorderVisibility.NotOverwritten"/>
    ///     в свойстве <see cref="TableCellBorder.Visibility"/>, но в документации
    ///     оно указано.
    /// </remarks>
    public TableCellBorder? TopBorder { get; init; }

    /// <summary>
    ///     Возвращает или задает правую границу ячейки таблицы.
    /// </summary>
    /// <returns>
    ///     Правая граница ячейки таблицы или <see langword="null" />.
    /// </returns>
    /// <remarks>
    ///     Пользовательский интерфейс, соответствующий Visual LISP
    ///     не подерживает значение <see cref="TableCellBorderVisibility.NotOverwritten"/>
    ///     в свойстве <see cref="TableCellBorder.Visibility"/>, но в документации
    ///     оно указано.
    /// </remarks>
    public TableCellBorder? RightBorder { get; init; }

    /// <summary>
    ///     Возвращает или задает нижнюю границу ячейки таблицы.
    /// </summary>
    /// <returns>
    ///     Нижняя граница ячейки таблицы или <see langword="null" />.
    /// </returns>
    /// <remarks>
    ///     Пользовательский интерфейс, соответствующий Visual LISP
    ///     не подерживает значение <see cref="TableCellBorderVisibility.NotOverwritten"/>
    ///     в свойстве <see cref="TableCellBorder.Visibility"/>, но в документации
    ///     оно указано.
    /// </remarks>
    public TableCellBorder? BottomBorder { get; init; }

    /// <summary>
    ///     Возвращает или задает соотношение ширины текста.
    /// </summary>
    /// <returns>
    ///     Соотношение ширины текста или <see langword="null" />.
    /// </returns>
    public PositiveScalar? TextWidthFactor { get; init; }

    /// <summary>
    ///     Возвращает или задает интервал горизонтального отступа текста.
    /// </summary>
    /// <returns>
    ///     Интервал горизонтального отступа текста или <see langword="null" />.
    /// </returns>
    public Distance? TextIndent { get; init; }

    /// <summary>
    ///     Возвращает или задает интервал вертикального отступа текста.
    /// </summary>
    /// <returns>
    ///     Интервал вертикального отступа текста или <see langword="null" />.
    /// </returns>
    public Distance? TextVerticalIndent { get; init; }

    /// <summary>
    ///     Возвращает или задает коэффициент межстрочного интервала.
    /// </summary>
    /// <returns>
    ///     Коэффициент межстрочного интервала или <see langword="null" />.
    /// </returns>
    public PositiveScalar? LineSpacingFactor { get; init; }

    /// <summary>
    ///     Возвращает или задает интервал веса линии текста.
    /// </summary>
    /// <returns>
    ///     Интервал веса линии текста или <see langword="null" />.
    /// </returns>
    public TableLineWeight? TextWeight { get; init; }

    /// <summary>
    ///     Возвращает или задает угол наклона текста.
    /// </summary>
    /// <returns>
    ///     Угол наклона текста или <see langword="null" />.
    /// </returns>
    public Angle? TextAngle { get; init; }

    /// <summary>
    ///     Возвращает или задает угол слегка наклонённого текста.
    /// </summary>
    /// <returns>
    ///     Интервал угол слегка наклонённого текста или <see langword="null" />.
    /// </returns>
    public Angle? TextOblique { get; init; }

    /// <summary>
    ///     Возвращает или задает эффекты отображения текста.
    /// </summary>
    /// <returns>
    ///     Значения эффектов отображения текста или <see langword="null" />.
    /// </returns>
    /// <remarks>
    ///     Пользовательский интерфейс, соответствующий Visual LISP
    ///     не подерживает этот функционал.
    /// </remarks>
    public TableTextEffects? TextEffects { get; init; }

    /// <summary>
    ///     Возвращает или задает флаг, указывающий,
    ///     контролирует ли маску фона текста фоновый цвет ячейки таблицы.
    /// </summary>
    /// <returns>
    ///     Значение флага, указывающего, контролирует ли маска фона текста
    ///     фоновый цвет ячейки таблицы или <see langword="null" />.
    /// </returns>
    /// <remarks>
    ///     Гарантированно <c>true</c> может быть получено только
    ///     если совпадает <see cref="FillColor"/> и цвет фона таблицы.
    ///     В противном случае нет никаких гарантий.
    /// </remarks>
    public bool? Wipeout { get; init; }

    /// <summary>
    ///     Возвращает или задает флаг, указывающий,
    ///     печатать ли поле под ячейкой таблицы.
    /// </summary>
    /// <returns>
    ///     Значение флага, указывающего, печатать ли поле под ячейкой таблицы
    ///     или <see langword="null" />.
    /// </returns>
    public bool? PlaceBelow { get; init; }

    /// <summary>
    ///     Возвращает или задает флаг, указывающий,
    ///     что указанные переопределения стиля действительны.
    /// </summary>
    /// <returns>
    ///     Значение флага, указывающего, что указанные переопределения
    ///     стиля действительны или <see langword="null" />.
    /// </returns>
    public bool? Enabled { get; init; }

    public TableCellValueFormat? ValueFormat { get; init; }
}
