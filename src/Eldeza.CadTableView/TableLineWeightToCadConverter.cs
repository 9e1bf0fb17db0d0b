using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using System;

namespace Eldeza.CadTableView;

/// <summary>
/// Conversion functions for a value of the line weight of the table cell border of background graphics on the CAD
/// platform.
/// </summary>
internal static class TableLineWeightToCadConverter
{
    /// <summary>
    /// The base of the platform codes of the layer parametrised line weights, which occupy a range below the fixed
    /// line weight codes.
    /// </summary>
    private const int ParametricLineTypeCodeBase = -10;

    /// <summary>
    /// Converts the <paramref name="weight"/> of the table cell border to a value of the line weight of background
    /// graphics on the CAD platform.
    /// </summary>
    /// <param name="weight">The value of the table cell border.</param>
    /// <returns>The code of the line weight value on the CAD platform.</returns>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Thrown when <paramref name="weight"/> is not a valid <see cref="TableLineWeight"/> value.
    /// </exception>
    public static int Convert(
        TableLineWeight weight)
    {
        // This mapping mirrors the codes read back by TableLineWeightFromCadConverter; changing
        // one code here breaks the round trip unless it is changed there too.
        return weight.Source switch
        {
            TableLineWeightSource.Explicit => weight.Value,

            TableLineWeightSource.NoLine => -9,

            TableLineWeightSource.ByLayer => -1,

            TableLineWeightSource.ByBlock => -2,

            TableLineWeightSource.ByLineType => -3,

            TableLineWeightSource.ByParametricLineType => ParametricLineTypeCodeBase - weight.Value,

            TableLineWeightSource.ByTableSettings => -4,

            TableLineWeightSource.ByDefault => -5,

            TableLineWeightSource.ByStyle => -6,

            _ => throw new ArgumentOutOfRangeException(nameof(weight), weight, null)
        };
    }
}
