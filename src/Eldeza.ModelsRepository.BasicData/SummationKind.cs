/*
 * Distinguishes textual from numeric summation as a localized data enum with stored constants 0
 * and 1.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Summation kind
    /// </summary>
    [DataEnum("744839A8-4BE2-443D-AA27-ADF0652721B8", true)]
    [LocalizeEnum(typeof(Strings), "SummationKind")]
    public enum SummationKind
    {
        /// <summary>
        /// The member Text uses the localization key Textual. As value 0, it is the default of the
        /// enum.
        /// </summary>
        [LocalizeEnumMember("Textual")]
        [DataEnumConstantName(0)]
        Text,

        [LocalizeEnumMember("Numeric")]
        [DataEnumConstantName(1)]
        Numeric
    }
}
