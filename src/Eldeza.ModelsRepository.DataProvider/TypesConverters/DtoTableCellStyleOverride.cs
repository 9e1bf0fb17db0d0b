/*
 * Serializable flat form of a partial table cell style, in which each setting may be left unset.
 * Its fields mirror DtoTableCellStyle, but the scalar and enum settings become nullable, so an
 * unset value stays distinct from zero. The colors are declared without a nullable marker and each
 * carries a separate Cleared flag. Each border carries an Overridden flag beside its weight pair
 * and color.
 */
using Eldeza.CommonValueObjects;
using System;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
  [Serializable]
  public sealed class DtoTableCellStyleOverride
  {
    public string? TextStyleName { get; init; }

    public double? TextHeight { get; init; }


    public int? HorizontalAlignment { get; init; }


    public int? VerticalAlignment { get; init; }


    public int? HorizontalFit { get; init; }


    public int? VerticalFit { get; init; }


    public Color TextColor { get; init; }


    /// <summary>
    /// Kept beside TextColor because that field has no nullable marker, so the color has to be read
    /// together with this flag.
    /// </summary>
    public bool TextColorCleared { get; init; }


    public Color FillColor { get; init; }


    public bool FillColorCleared { get; init; }


    /// <summary>
    /// Marks the left border group. The weight source, weight value and color that follow form one
    /// unit with this flag, and the top, right and bottom groups follow the same pattern.
    /// </summary>
    public bool LeftBorderOverridden { get; init; }


    public int? LeftBorderWeightSource { get; init; }


    public int LeftBorderWeightValue { get; init; }


    public Color LeftBorderColor { get; init; }

      = default!;


    public bool TopBorderOverridden { get; init; }


    public int? TopBorderWeightSource { get; init; }


    public int TopBorderWeightValue { get; init; }


    public Color TopBorderColor { get; init; }

      = default!;


    public bool RightBorderOverridden { get; init; }


    public int? RightBorderWeightSource { get; init; }


    public int RightBorderWeightValue { get; init; }


    public Color RightBorderColor { get; init; }

      = default!;


    public bool BottomBorderOverridden { get; init; }


    public int? BottomBorderWeightSource { get; init; }


    public int BottomBorderWeightValue { get; init; }


    public Color BottomBorderColor { get; init; }

      = default!;


    public double? TextWidthFactor { get; init; }


    public double? TextIndent { get; init; }


    public double? TextVerticalIndent { get; init; }


    public double? LineSpacingFactor { get; init; }


    public int? TextWeightSource { get; init; }


    /// <summary>
    /// Non-nullable like the border weight values, so TextWeightSource is the only part of the text
    /// weight pair that can be null.
    /// </summary>
    public int TextWeightValue { get; init; }


    public double? TextAngle { get; init; }

    public double? TextOblique { get; init; }


    public int? TextEffects { get; init; }


    public bool? Wipeout { get; init; }


    public bool? PlaceBelow { get; init; }


    public bool? Enabled { get; init; }
  }

}
