/*
 * Converts between a full TableCellStyle and a sparse TableCellStyleOverride, in which a null
 * member means the base value applies. OverriddenBy takes each member from the override when it
 * has a value and from the base style otherwise. AsOverrideOf goes the other way and fills only
 * the members where a style differs from a base. Colors are the one case stored differently: the
 * override wraps them in TableCellColor, so OverriddenBy reads .Color and AsOverrideOf creates a
 * new wrapper.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.TableView.Render;

/// <summary>
/// Наложение и вычисление переопределений стилей ячеек таблицы.
/// </summary>
public static class TableCellStyleExtensions
{
    /// <summary>
    /// Возвращает стиль ячейки с применёнными переопределениями относительно базового стиля.
    /// </summary>
    public static TableCellStyle OverriddenBy(
        this TableCellStyle baseStyle,
        TableCellStyleOverride styleOverride)
    {
        Guard.ThrowIf.Argument.IsNull(baseStyle);
        // A null override returns the same base instance, not a copy.
        if (styleOverride is null) return baseStyle;

        // Each member is resolved on its own with ??, so an override value that is set wins even
        // when it equals the base value. Example: a base TextHeight of 2.5 and an override with
        // only TextHeight 3.5 set give a style that matches the base in every member except a
        // height of 3.5.
        return new TableCellStyle(
               styleOverride.TextStyleName ?? baseStyle.TextStyleName,
               styleOverride.TextHeight ?? baseStyle.TextHeight,
               styleOverride.HorizontalAlignment ?? baseStyle.HorizontalAlignment,
               styleOverride.VerticalAlignment ?? baseStyle.VerticalAlignment)
        {
            HorizontalFit = styleOverride.HorizontalFit ?? baseStyle.HorizontalFit,
            VerticalFit = styleOverride.VerticalFit ?? baseStyle.VerticalFit,
            TextColor = styleOverride.TextColor?.Color ?? baseStyle.TextColor,
            FillColor = styleOverride.FillColor?.Color ?? baseStyle.FillColor,
            LeftBorder = styleOverride.LeftBorder ?? baseStyle.LeftBorder,
            TopBorder = styleOverride.TopBorder ?? baseStyle.TopBorder,
            RightBorder = styleOverride.RightBorder ?? baseStyle.RightBorder,
            BottomBorder = styleOverride.BottomBorder ?? baseStyle.BottomBorder,
            TextWidthFactor = styleOverride.TextWidthFactor ?? baseStyle.TextWidthFactor,
            TextIndent = styleOverride.TextIndent ?? baseStyle.TextIndent,
            TextVerticalIndent = styleOverride.TextVerticalIndent ?? baseStyle.TextVerticalIndent,
            LineSpacingFactor = styleOverride.LineSpacingFactor ?? baseStyle.LineSpacingFactor,
            TextWeight = styleOverride.TextWeight ?? baseStyle.TextWeight,
            TextAngle = styleOverride.TextAngle ?? baseStyle.TextAngle,
            TextOblique = styleOverride.TextOblique ?? baseStyle.TextOblique,
            TextEffects = styleOverride.TextEffects ?? baseStyle.TextEffects,
            Wipeout = styleOverride.Wipeout ?? baseStyle.Wipeout,
            PlaceBelow = styleOverride.PlaceBelow ?? baseStyle.PlaceBelow,
            Enabled = styleOverride.Enabled ?? baseStyle.Enabled,
            ValueFormat = styleOverride.ValueFormat ?? baseStyle.ValueFormat
        };
    }

    /// <summary>
    /// Возвращает переопределение стиля, заполненное только там, где значение отличается от базового стиля;
    /// поля с эквивалентными значениями остаются пустыми.
    /// </summary>
    public static TableCellStyleOverride? AsOverrideOf(
        this TableCellStyle style,
        TableCellStyle baseStyle)
    {
        // Unlike OverriddenBy, which accepts a null override, this method requires both styles.
        Guard.ThrowIf.Argument.IsNull(style);
        Guard.ThrowIf.Argument.IsNull(baseStyle);

        // Text style names are compared ordinally, so a difference in letter case counts as a
        // difference. Colors are compared with object.Equals and, when they differ, are wrapped in
        // a new TableCellColor. Every other member goes through the ValueIfDiffers overload for
        // its type, plain struct or nullable struct. Example: a style TextHeight of 3.5 over a
        // base of 2.5 gives TextHeight 3.5, while an equal TextWeight gives null.
        var overrideValue = new TableCellStyleOverride
        {
            TextStyleName = string.Equals(style.TextStyleName, baseStyle.TextStyleName, StringComparison.Ordinal)
                ? null
                : style.TextStyleName,
            TextHeight = ValueIfDiffers(style.TextHeight, baseStyle.TextHeight),
            HorizontalAlignment = ValueIfDiffers(style.HorizontalAlignment, baseStyle.HorizontalAlignment),
            VerticalAlignment = ValueIfDiffers(style.VerticalAlignment, baseStyle.VerticalAlignment),
            HorizontalFit = ValueIfDiffers(style.HorizontalFit, baseStyle.HorizontalFit),
            VerticalFit = ValueIfDiffers(style.VerticalFit, baseStyle.VerticalFit),
            TextColor = Equals(style.TextColor, baseStyle.TextColor)
                ? null
                : new TableCellColor(style.TextColor),
            FillColor = Equals(style.FillColor, baseStyle.FillColor)
                ? null
                : new TableCellColor(style.FillColor),
            LeftBorder = ValueIfDiffers(style.LeftBorder, baseStyle.LeftBorder),
            TopBorder = ValueIfDiffers(style.TopBorder, baseStyle.TopBorder),
            RightBorder = ValueIfDiffers(style.RightBorder, baseStyle.RightBorder),
            BottomBorder = ValueIfDiffers(style.BottomBorder, baseStyle.BottomBorder),
            TextWidthFactor = ValueIfDiffers(style.TextWidthFactor, baseStyle.TextWidthFactor),
            TextIndent = ValueIfDiffers(style.TextIndent, baseStyle.TextIndent),
            TextVerticalIndent = ValueIfDiffers(style.TextVerticalIndent, baseStyle.TextVerticalIndent),
            LineSpacingFactor = ValueIfDiffers(style.LineSpacingFactor, baseStyle.LineSpacingFactor),
            TextWeight = ValueIfDiffers(style.TextWeight, baseStyle.TextWeight),
            TextAngle = ValueIfDiffers(style.TextAngle, baseStyle.TextAngle),
            TextOblique = ValueIfDiffers(style.TextOblique, baseStyle.TextOblique),
            TextEffects = ValueIfDiffers(style.TextEffects, baseStyle.TextEffects),
            Wipeout = ValueIfDiffers(style.Wipeout, baseStyle.Wipeout),
            PlaceBelow = ValueIfDiffers(style.PlaceBelow, baseStyle.PlaceBelow),
            Enabled = ValueIfDiffers(style.Enabled, baseStyle.Enabled),
            ValueFormat = ValueIfDiffers(style.ValueFormat, baseStyle.ValueFormat)
        };

        // If the built override equals the default-constructed EmptyOverride under ==, the method
        // returns null instead of that override.
        return overrideValue == EmptyOverride ? null : overrideValue;
    }

    /// <summary>
    /// Возвращает значение только при его отличии от базового.
    /// </summary>
    private static T? ValueIfDiffers<T>(T value, T baseValue) where T : struct =>
        !EqualityComparer<T>.Default.Equals(value, baseValue) ? value : null;

    /// <summary>
    /// Возвращает nullable-значение только при его отличии от базового nullable-значения.
    /// </summary>
    private static T? ValueIfDiffers<T>(T? value, T? baseValue) where T : struct =>
        !Nullable.Equals(value, baseValue) ? value : null;

    /// <summary>
    /// Пустой <see cref="TableCellStyleOverride"/> для сравнения.
    /// </summary>
    private static readonly TableCellStyleOverride EmptyOverride = new();
}
