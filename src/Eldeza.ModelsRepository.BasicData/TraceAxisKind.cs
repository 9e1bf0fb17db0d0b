/*
 * Names the anchor position of a route axis: the nine cells of a three-by-three grid, plus a
 * choice that follows the structure axis. The members carry DataEnumConstantName values, but the
 * type has no DataEnum attribute, unlike the other localized enums with constants here.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Axis kind
    /// </summary>
    [LocalizeEnum(typeof(Strings), "TraceAxisKind")]
    public enum TraceAxisKind
    {
        /// <summary>
        /// The grid cells are numbered row by row, top to bottom and left to right, so constant = 3
        /// × row + column. MiddleRight is row 1, column 2, which gives 3 × 1 + 2 = 5.
        /// </summary>
        [LocalizeEnumMember("AxisTopLeft")]
        [DataEnumConstantName(0)]
        TopLeft,

        [LocalizeEnumMember("AxisTopCenter")]
        [DataEnumConstantName(1)]
        TopCenter,

        [LocalizeEnumMember("AxisTopRight")]
        [DataEnumConstantName(2)]
        TopRight,

        [LocalizeEnumMember("AxisMiddleLeft")]
        [DataEnumConstantName(3)]
        MiddleLeft,

        [LocalizeEnumMember("AxisMiddleCenter")]
        [DataEnumConstantName(4)]
        MiddleCenter,

        [LocalizeEnumMember("AxisMiddleRight")]
        [DataEnumConstantName(5)]
        MiddleRight,

        [LocalizeEnumMember("AxisBottomLeft")]
        [DataEnumConstantName(6)]
        BottomLeft,

        [LocalizeEnumMember("AxisBottomCenter")]
        [DataEnumConstantName(7)]
        BottomCenter,

        [LocalizeEnumMember("AxisBottomRight")]
        [DataEnumConstantName(8)]
        BottomRight,

        /// <summary>
        /// ByStructureAxis has constant 9, which is outside the grid formula and is not a grid
        /// cell.
        /// </summary>
        [LocalizeEnumMember("ByStructureAxis")]
        [DataEnumConstantName(9)]
        ByStructureAxis
    }
}
