using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadTableView;

/// <summary>
/// Conversion functions for a value of the line weight of the table cell border of background graphics on the CAD
/// platform.
/// </summary>
internal static class TableLineWeightFromCadConverter
{
    /// <summary>
    /// The base of the platform codes of the layer parametrised line weights, which occupy a range below the fixed
    /// line weight codes.
    /// </summary>
    private const int ParametricLineTypeCodeBase = -10;

    /// <summary>
    /// The number of the platform codes of the parametrised line weights below the <see cref="ParametricLineTypeCodeBase"/>.
    /// </summary>
    private const int ParametricLineTypeCodeCount = 9;

    /// <summary>
    /// Converts the <paramref name="code"/> of a line weight value of the background graphics on the CAD platform to the
    /// value of the table cell border.
    /// </summary>
    /// <param name="code">The code of line weight value.</param>
    /// <returns>The value of the table cell border or <see langword="null"/> when the <paramref name="code"/> is unknown.
    /// </returns>
    public static TableLineWeight? Convert(int code)
    {
        // Codes below -10 are parametric line types. With a count of 9, codes -11 to -19 map to
        // parameters 1 to 9, and lower codes are unknown.
        if (code < ParametricLineTypeCodeBase)
        {
            return code >= ParametricLineTypeCodeBase - ParametricLineTypeCodeCount
                ? TableLineWeight.ByParametricLineType(ParametricLineTypeCodeBase - code)
                : null;
        }

        // Non-negative codes are explicit line weights and are passed through unchanged.
        if (code >= 0)
        {
            return TableLineWeight.Explicit(code);
        }

        // Codes -7 and -8 have no mapping and give null, like any unlisted code.
        return code switch
        {
            -9 => TableLineWeight.NoLine,

            -1 => TableLineWeight.ByLayer,

            -2 => TableLineWeight.ByBlock,

            -3 => TableLineWeight.ByLineType,

            -4 => TableLineWeight.ByTableSettings,

            -5 => TableLineWeight.ByDefault,

            -6 => TableLineWeight.ByStyle,

            _ => null
        };
    }
}
