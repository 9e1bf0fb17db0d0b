/*
 * Text styles; each member's attribute pairs a style name with an .shx file name.
 */
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Drawing
{
    [PublicAPI]
    public enum TextStyle
    {
        [TextStyleName("GOST 2.304", "cw_gost_2304.shx")]
        Gost2304
    }
}
