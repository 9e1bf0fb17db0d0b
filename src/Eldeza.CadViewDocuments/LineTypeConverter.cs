/*
 * Maps the model repository's line type enum onto the CAD platform's line type, with one fixed
 * counterpart for each of the four known values.
 */
using Eldeza.ModelsRepository.BasicData.Common.Enums;

namespace Eldeza.CadViewDocuments;

internal static class LineTypeConverter
{
    public static CadPlatform.Drawing.LineType Convert(Eldeza.ModelsRepository.BasicData.Common.Enums.LineType lineType)
    {
        // Any other value, such as an undefined integer cast to the enum, throws
        // ArgumentOutOfRangeException instead of falling back to a default.
        return lineType switch
        {
            LineType.Continuous => CadPlatform.Drawing.LineType.Continuous,
            LineType.Dashed => CadPlatform.Drawing.LineType.DashedLine,
            LineType.DashDotThin => CadPlatform.Drawing.LineType.ChainThinLine,
            LineType.DashDotThick => CadPlatform.Drawing.LineType.ChainThickLine,
            _ => throw new ArgumentOutOfRangeException(nameof(lineType), lineType, null)
        };
    }
}
