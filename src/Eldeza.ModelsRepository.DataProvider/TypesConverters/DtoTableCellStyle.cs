/*
 * Defines the serializable flat form of a table cell style and the converter that maps it to and
 * from the TableCellStyle value object. ToDto flattens the model. Enums become their integer
 * values, and distances, angles and positive scalars become doubles through three helper
 * converters. Each border, and the text weight, is split into a nullable source and an integer
 * value. FromDto reverses each step: the constructor takes the name, height and alignments, and
 * initializers set everything else.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
  /// <summary>
  /// Enum settings are stored as their underlying integers, so renumbering a model enum changes how
  /// data already stored reads back.
  /// </summary>
  [Serializable]
  public sealed class DtoTableCellStyle
  {
    /// <summary>
    /// Starts as null through default!, so a DTO deserialized without this field keeps null and
    /// FromDto rejects it.
    /// </summary>
    public string TextStyleName { get; init; }

      = default!;


    /// <summary>
    /// A required height held as a plain double from the distance converter; unlike TextIndent it
    /// has no null state.
    /// </summary>
    public double TextHeight { get; init; }


    public int HorizontalAlignment { get; init; }


    public int VerticalAlignment { get; init; }


    public int HorizontalFit { get; init; }


    public int VerticalFit { get; init; }


    public Color TextColor { get; init; }

      = default!;


    public Color FillColor { get; init; }

      = default!;


    /// <summary>
    /// Each border is stored as three fields. This nullable source and the integer value below
    /// together encode the line weight. FromDto passes both back to DtoTableLineWeightConverter, so
    /// neither can be changed on its own.
    /// </summary>
    public int? LeftBorderWeightSource { get; init; }


    public int LeftBorderWeightValue { get; init; }


    public Color LeftBorderColor { get; init; }

      = default!;


    public int? TopBorderWeightSource { get; init; }


    public int TopBorderWeightValue { get; init; }


    public Color TopBorderColor { get; init; }

      = default!;


    public int? RightBorderWeightSource { get; init; }


    public int RightBorderWeightValue { get; init; }


    public Color RightBorderColor { get; init; }

      = default!;


    public int? BottomBorderWeightSource { get; init; }


    public int BottomBorderWeightValue { get; init; }


    public Color BottomBorderColor { get; init; }

      = default!;


    public double? TextWidthFactor { get; init; }


    public double? TextIndent { get; init; }


    public double? TextVerticalIndent { get; init; }


    public double? LineSpacingFactor { get; init; }


    //weight
    public int? TextWeightSource { get; init; }


    /// <summary>
    /// Pairs with TextWeightSource in the same way as the border weight pairs, since the text
    /// weight uses the same line-weight conversion.
    /// </summary>
    public int TextWeightValue { get; init; }


    public double? TextAngle { get; init; }

    public double? TextOblique { get; init; }


    /// <summary>
    /// Integer of the TableTextEffects enum. A null value stays null in both directions because
    /// both casts are to nullable types.
    /// </summary>
    public int? TextEffects { get; init; }


    public bool? Wipeout { get; init; }


    public bool? PlaceBelow { get; init; }


    public bool? Enabled { get; init; }
  }

  /// <summary>
  /// Holds no state apart from three helper converters, created once per instance. ToDto and
  /// FromDto each handle every DTO property, so a property added to either class must be mapped in
  /// both methods to survive a round trip.
  /// </summary>
  internal sealed class DtoTableCellStyleConverter : DtoConverter<TableCellStyle, DtoTableCellStyle>
  {
    /// <summary>
    /// Helper converters for the unit-bearing values; their nullable variants serve the optional
    /// indents, factors and angles.
    /// </summary>
    private readonly IDtoConverter<Prisarix.Common.ValueObjects.Common.Distance, double> _distanceConverter = new DtoDistanceConverter();
    private readonly IDtoConverter<Prisarix.Common.ValueObjects.Common.Angle, double> _angleConverter = new DtoAngleConverter();
    private readonly IDtoConverter<Prisarix.Common.InternationalSystemOfUnits.PositiveScalar, double> _positiveScalarConverter = new DtoPositiveScalarConverter();

    public override DtoTableCellStyle ToDto(TableCellStyle objInstance)
    {
      ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

      // The style name and the colors are copied as they are. Only units, enums and weights are
      // transformed, and each border is read through its Weight and Color.
      DtoTableCellStyle target = new DtoTableCellStyle()
      {
        TextStyleName = objInstance.TextStyleName,
        TextHeight = _distanceConverter.ToDto(objInstance.TextHeight),
        HorizontalAlignment = (int)objInstance.HorizontalAlignment,
        VerticalAlignment = (int)objInstance.VerticalAlignment,
        HorizontalFit = (int)objInstance.HorizontalFit,
        VerticalFit = (int)objInstance.VerticalFit,
        TextColor = objInstance.TextColor,
        FillColor = objInstance.FillColor,
        LeftBorderWeightSource = DtoTableLineWeightConverter.ToDtoSource(objInstance.LeftBorder.Weight),
        LeftBorderWeightValue = DtoTableLineWeightConverter.ToDtoValue(objInstance.LeftBorder.Weight),
        LeftBorderColor = objInstance.LeftBorder.Color,
        TopBorderWeightSource = DtoTableLineWeightConverter.ToDtoSource(objInstance.TopBorder.Weight),
        TopBorderWeightValue = DtoTableLineWeightConverter.ToDtoValue(objInstance.TopBorder.Weight),
        TopBorderColor = objInstance.TopBorder.Color,
        RightBorderWeightSource = DtoTableLineWeightConverter.ToDtoSource(objInstance.RightBorder.Weight),
        RightBorderWeightValue = DtoTableLineWeightConverter.ToDtoValue(objInstance.RightBorder.Weight),
        RightBorderColor = objInstance.RightBorder.Color,
        BottomBorderWeightSource = DtoTableLineWeightConverter.ToDtoSource(objInstance.BottomBorder.Weight),
        BottomBorderWeightValue = DtoTableLineWeightConverter.ToDtoValue(objInstance.BottomBorder.Weight),
        BottomBorderColor = objInstance.BottomBorder.Color,
        TextWidthFactor = _positiveScalarConverter.ToNullableDto(objInstance.TextWidthFactor),
        TextIndent = _distanceConverter.ToNullableDto(objInstance.TextIndent),
        TextVerticalIndent = _distanceConverter.ToNullableDto(objInstance.TextVerticalIndent),
        LineSpacingFactor = _positiveScalarConverter.ToNullableDto(objInstance.LineSpacingFactor),
        TextWeightSource = DtoTableLineWeightConverter.ToDtoSource(objInstance.TextWeight),
        TextWeightValue = DtoTableLineWeightConverter.ToDtoValue(objInstance.TextWeight),
        TextAngle = _angleConverter.ToNullableDto(objInstance.TextAngle),
        TextOblique = _angleConverter.ToNullableDto(objInstance.TextOblique),
        TextEffects = (int?)objInstance.TextEffects,
        Wipeout = objInstance.Wipeout,
        PlaceBelow = objInstance.PlaceBelow,
        Enabled = objInstance.Enabled
      };

      return target;
    }


    public override TableCellStyle FromDto(DtoTableCellStyle dtoObject)
    {
      ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

      // The default! initializer lets deserialization leave the name null. This check turns that
      // case into a DtoWasNotInitException that names the field, instead of passing null on.
      if (dtoObject.TextStyleName == null)
      {
        throw new DtoWasNotInitException("DtoTableCellStyle.TextStyleName");
      }

      // Name, height and both alignments go through the constructor. The rest are assigned by the
      // object initializer, which runs after the constructor, so its values replace anything the
      // constructor set for those properties.
      var target = new TableCellStyle(
                           dtoObject.TextStyleName,
                           _distanceConverter.FromDto(dtoObject.TextHeight),
                           (TableHorizontalAlignment)dtoObject.HorizontalAlignment,
                           (TableVerticalAlignment)dtoObject.VerticalAlignment
                           )
                     {
                       HorizontalFit = (TableHorizontalFit)dtoObject.HorizontalFit,
                       VerticalFit = (TableVerticalFit)dtoObject.VerticalFit,
                       TextColor = dtoObject.TextColor,
                       FillColor = dtoObject.FillColor,
                       LeftBorder = ReadBorder(dtoObject.LeftBorderWeightSource, dtoObject.LeftBorderWeightValue, dtoObject.LeftBorderColor),
                       TopBorder = ReadBorder(dtoObject.TopBorderWeightSource, dtoObject.TopBorderWeightValue, dtoObject.TopBorderColor),
                       RightBorder = ReadBorder(dtoObject.RightBorderWeightSource, dtoObject.RightBorderWeightValue, dtoObject.RightBorderColor),
                       BottomBorder = ReadBorder(dtoObject.BottomBorderWeightSource, dtoObject.BottomBorderWeightValue, dtoObject.BottomBorderColor),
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

      return target;
    }


    /// <summary>
    /// Rebuilds one border from its three flattened fields and reverses the Weight and Color reads
    /// in ToDto. For example, the left border takes LeftBorderWeightSource, LeftBorderWeightValue
    /// and LeftBorderColor.
    /// </summary>
    private static TableCellBorder ReadBorder(int? weightSource,
                                              int weightValue,
                                              Color color
                                             )
    {
      return new TableCellBorder(DtoTableLineWeightConverter.FromDto(weightSource, weightValue), color);
    }
  }

}
