using Eldeza.ModelsRepository.BasicData.Common.Enums;

namespace Eldeza.CadViewDocuments;

internal static class LineTypeConverter
{
    public static CadPlatform.Drawing.LineType Convert(Eldeza.ModelsRepository.BasicData.Common.Enums.LineType lineType)
    {
        // Any value without a platform line type throws, so a new model line type must also be
        // added here.
        return lineType switch
        {
            LineType.Continuous => CadPlatform.Drawing.LineType.Continuous,
            LineType.Dashed => CadPlatform.Drawing.LineType.Dashed,
            LineType.Dotted => CadPlatform.Drawing.LineType.Dotted,
            LineType.DashDot => CadPlatform.Drawing.LineType.DashDot,
            _ => throw new ArgumentOutOfRangeException(nameof(lineType), lineType, null)
        };
    }
}
