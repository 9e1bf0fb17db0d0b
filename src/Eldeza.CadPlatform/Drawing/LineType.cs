/*
 * Line types for drawing. Each member is tagged by attribute with a LineTypeSource and a name
 * string: Cad for Continuous, and File for the other three.
 */
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Drawing
{
    [PublicAPI]
    public enum LineType
    {
        [LineTypeSource(LineTypeSource.Cad, "GetLineTypeContinuousId")]
        Continuous,

        [LineTypeSource(LineTypeSource.File, "CW_Dashed")]
        DashedLine,

        [LineTypeSource(LineTypeSource.File, "CW_ChainThin")]
        ChainThinLine,

        [LineTypeSource(LineTypeSource.File, "CW_ChainThick")]
        ChainThickLine,
    }
}
