/*
 * Lists the line patterns as a data enum with a fixed identifier. Each member carries a stored
 * constant number and a localization key from Strings under the LineType group.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Common.Enums
{
    /// <summary>
    /// Types of lines
    /// </summary>
    [DataEnum("{C4C2403A-4F68-4302-BD5A-0EAA13E0D3A7}", true)]
    [LocalizeEnum(typeof(Strings), "LineType")]
    public enum LineType
    {
        /// <summary>
        /// The stored constants 0 to 3 come from the attributes, not from the member order, so
        /// reordering members would change the enum values but not the stored constants.
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("Continuous")]
        Continuous,

        [DataEnumConstantName(1)]
        [LocalizeEnumMember("Dashed")]
        Dashed,

        [DataEnumConstantName(2)]
        [LocalizeEnumMember("DashDotThin")]
        DashDotThin,

        [DataEnumConstantName(3)]
        [LocalizeEnumMember("DashDotThick")]
        DashDotThick
    }
}
