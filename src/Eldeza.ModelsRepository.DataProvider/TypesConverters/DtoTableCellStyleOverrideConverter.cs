/*
 * Converts a table cell style override to the flat database DTO and back, one property at a time.
 * Nullable distances, angles and positive scalars go through the three helper converters held in
 * fields, and enum values are cast to int and back. Each optional colour is stored as a colour
 * value plus a "cleared" flag. Each optional border is stored as an "overridden" flag, a weight
 * source, a weight value and a colour, with line weights handled by the
 * DtoTableLineWeightConverter methods imported above. FromDto undoes these encodings through
 * ReadColor and ReadBorder, so any new property has to be added to both directions in the same
 * way.
 */
using Eldeza.CommonValueObjects;
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using static Eldeza.ModelsRepository.DataProvider.TypesConverters.DtoTableLineWeightConverter;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Объект преобразует модель конфигурации табличной ячейки в объект передачи данных базы данных проекта.
/// </summary>
[PublicAPI]
internal sealed class DtoTableCellStyleOverrideConverter
    : DtoConverter<TableCellStyleOverride, DtoTableCellStyleOverride>
{
    #region Вспомогательные константы

    /// <summary>
    /// The helper converters are created once per converter instance and are used by both ToDto and
    /// FromDto for every nullable property of their unit type.
    /// </summary>
    private readonly IDtoConverter<Distance, double> _distanceConverter = new DtoDistanceConverter();

    private readonly IDtoConverter<Angle, double> _angleConverter = new DtoAngleConverter();

    private readonly IDtoConverter<PositiveScalar, double> _positiveScalarConverter = new DtoPositiveScalarConverter();

    #endregion Вспомогательные константы

    /// <inheritdoc />
    public override DtoTableCellStyleOverride ToDto(TableCellStyleOverride objInstance)
    {
        // A null argument is rejected here, before any of its properties is read.
        Guard.ThrowIf.Argument.IsNull(objInstance);

        // A border that is not overridden is replaced by its default value, so its weight and
        // colour columns still get values; the matching Overridden flag set below is what tells
        // FromDto to ignore them.
        var leftBorder = objInstance.LeftBorder.GetValueOrDefault();
        var topBorder = objInstance.TopBorder.GetValueOrDefault();
        var rightBorder = objInstance.RightBorder.GetValueOrDefault();
        var bottomBorder = objInstance.BottomBorder.GetValueOrDefault();

        // Colours use two columns to tell three cases apart: no override gives (null, false), an
        // override whose colour is null gives (null, true), and an override with colour c gives
        // (c, false). A border weight is split by ToDtoSource and ToDtoValue, and a missing weight
        // gives a null source with value 0.
        DtoTableCellStyleOverride? result = new()
        {
            TextStyleName = objInstance.TextStyleName,
            TextHeight = _distanceConverter.ToNullableDto(objInstance.TextHeight),

            HorizontalAlignment = (int?)objInstance.HorizontalAlignment,
            VerticalAlignment = (int?)objInstance.VerticalAlignment,
            HorizontalFit = (int?)objInstance.HorizontalFit,
            VerticalFit = (int?)objInstance.VerticalFit,

            TextColor = objInstance.TextColor.GetValueOrDefault().Color,
            TextColorCleared = IsCleared(objInstance.TextColor),
            FillColor = objInstance.FillColor.GetValueOrDefault().Color,
            FillColorCleared = IsCleared(objInstance.FillColor),

            LeftBorderOverridden = objInstance.LeftBorder != null,
            LeftBorderWeightSource = ToDtoSource(leftBorder.Weight),
            LeftBorderWeightValue = ToDtoValue(leftBorder.Weight),
            LeftBorderColor = leftBorder.Color,

            TopBorderOverridden = objInstance.TopBorder != null,
            TopBorderWeightSource = ToDtoSource(topBorder.Weight),
            TopBorderWeightValue = ToDtoValue(topBorder.Weight),
            TopBorderColor = topBorder.Color,

            RightBorderOverridden = objInstance.RightBorder != null,
            RightBorderWeightSource = ToDtoSource(rightBorder.Weight),
            RightBorderWeightValue = ToDtoValue(rightBorder.Weight),
            RightBorderColor = rightBorder.Color,

            BottomBorderOverridden = objInstance.BottomBorder != null,
            BottomBorderWeightSource = ToDtoSource(bottomBorder.Weight),
            BottomBorderWeightValue = ToDtoValue(bottomBorder.Weight),
            BottomBorderColor = bottomBorder.Color,

            TextWidthFactor = _positiveScalarConverter.ToNullableDto(objInstance.TextWidthFactor),
            TextIndent = _distanceConverter.ToNullableDto(objInstance.TextIndent),
            TextVerticalIndent = _distanceConverter.ToNullableDto(objInstance.TextVerticalIndent),
            LineSpacingFactor = _positiveScalarConverter.ToNullableDto(objInstance.LineSpacingFactor),
            TextWeightSource = ToDtoSource(objInstance.TextWeight),
            TextWeightValue = ToDtoValue(objInstance.TextWeight),
            TextAngle = _angleConverter.ToNullableDto(objInstance.TextAngle),
            TextOblique = _angleConverter.ToNullableDto(objInstance.TextOblique),
            TextEffects = (int?)objInstance.TextEffects,
            Wipeout = objInstance.Wipeout,
            PlaceBelow = objInstance.PlaceBelow,
            Enabled = objInstance.Enabled
        };

        // A new DTO is built on every call, and objInstance is only read.
        return result;
    }

    /// <inheritdoc />
    public override TableCellStyleOverride FromDto(DtoTableCellStyleOverride dtoObject)
    {
        // A null DTO is rejected before any column is read.
        Guard.ThrowIf.Argument.IsNull(dtoObject);

        // The enum casts do not check the stored integers, so a number outside an enum is kept as
        // it is. Weights go through DtoTableLineWeightConverter.FromDto: a null source gives a
        // null weight, and an unknown source value throws ArgumentOutOfRangeException.
        TableCellStyleOverride? result = new()
        {
            TextStyleName = dtoObject.TextStyleName,
            TextHeight = _distanceConverter.FromNullableDto(dtoObject.TextHeight),

            HorizontalAlignment = (TableHorizontalAlignment?)dtoObject.HorizontalAlignment,
            VerticalAlignment = (TableVerticalAlignment?)dtoObject.VerticalAlignment,
            HorizontalFit = (TableHorizontalFit?)dtoObject.HorizontalFit,
            VerticalFit = (TableVerticalFit?)dtoObject.VerticalFit,

            TextColor = ReadColor(dtoObject.TextColor, dtoObject.TextColorCleared),
            FillColor = ReadColor(dtoObject.FillColor, dtoObject.FillColorCleared),

            LeftBorder = ReadBorder(
                 dtoObject.LeftBorderOverridden,
                 dtoObject.LeftBorderWeightSource,
                 dtoObject.LeftBorderWeightValue,
                 dtoObject.LeftBorderColor),

            TopBorder = ReadBorder(
                 dtoObject.TopBorderOverridden,
                 dtoObject.TopBorderWeightSource,
                 dtoObject.TopBorderWeightValue,
                 dtoObject.TopBorderColor),

            RightBorder = ReadBorder(
                 dtoObject.RightBorderOverridden,
                 dtoObject.RightBorderWeightSource,
                 dtoObject.RightBorderWeightValue,
                 dtoObject.RightBorderColor),

            BottomBorder = ReadBorder(
                 dtoObject.BottomBorderOverridden,
                 dtoObject.BottomBorderWeightSource,
                 dtoObject.BottomBorderWeightValue,
                 dtoObject.BottomBorderColor),

            TextWidthFactor = _positiveScalarConverter.FromNullableDto(dtoObject.TextWidthFactor),
            TextIndent = _distanceConverter.FromNullableDto(dtoObject.TextIndent),
            TextVerticalIndent = _distanceConverter.FromNullableDto(dtoObject.TextVerticalIndent),
            LineSpacingFactor = _positiveScalarConverter.FromNullableDto(dtoObject.LineSpacingFactor),
            TextWeight = DtoTableLineWeightConverter.FromDto(dtoObject.TextWeightSource, dtoObject.TextWeightValue),
            TextAngle = _angleConverter.FromNullableDto(dtoObject.TextAngle),
            TextOblique = _angleConverter.FromNullableDto(dtoObject.TextOblique),
            TextEffects = (TableTextEffects?)dtoObject.TextEffects,
            Wipeout = dtoObject.Wipeout,
            PlaceBelow = dtoObject.PlaceBelow,
            Enabled = dtoObject.Enabled
        };

        // Colour and border override flags come back the same as ToDto wrote them. For example, an
        // override holding a null colour is written as (null, true) and is read back by ReadColor
        // as new TableCellColor(null).
        return result;
    }

    #region Вспомогательные методы

    /// <summary>
    /// Returns true only for an existing override whose colour is null. For example, null gives
    /// false because of the second check, TableCellColor(null) gives true, and a TableCellColor
    /// holding a colour gives false.
    /// </summary>
    private static bool IsCleared(TableCellColor? color)
        => color?.Color == null && color != null;

    /// <summary>
    /// Метод читает значение цвета ячейки из DTO-объекта.
    /// </summary>
    /// <param name="color">Цвет из DTO-объекта.</param>
    /// <param name="cleared">Признак того, что цвет был установлен как не определённый.</param>
    /// <returns>
    /// Возвращает считанное значение цвета ячейки таблицы.
    /// </returns>
    private static TableCellColor? ReadColor(Color? color, bool cleared)
        => color != null
              ? new TableCellColor(color)
              : cleared ? new TableCellColor(null) : null;

    /// <summary>
    /// Метод читает значение границы ячейки из DTO-объекта.
    /// </summary>
    /// <param name="overridden">Признак того, что граница изменена в данном переопределении стиля.</param>
    /// <param name="weightSource">Источник толщины линии границы.</param>
    /// <param name="weightValue">Значение толщины границы. Интерпретируется в соответствии источником толщины линии.</param>
    /// <param name="color">Цвет границы.</param>
    /// <returns>
    /// Возвращает считанное значение границы ячейки таблицы.
    /// </returns>
    private static TableCellBorder? ReadBorder(bool overridden, int? weightSource, int weightValue, Color? color)
        => overridden
              ? new TableCellBorder(DtoTableLineWeightConverter.FromDto(weightSource, weightValue), color)
              : null;

    #endregion Вспомогательные методы
}
