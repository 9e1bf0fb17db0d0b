/*
 * Lists the kinds of change entry as a localized data enum with stored constants 0 to 2.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    [DataEnum("650092C6-89C8-44FF-AC5D-76FBA6CB36D5", false)]
    [LocalizeEnum(typeof(Strings), "ChangeEntryKind")]
    public enum ChangeEntryKind
    {
        /// <summary>
        /// None has both enum value 0 and stored constant 0, so it is what a default
        /// ChangeEntryKind holds.
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("ChangeEntryKindNone")]
        None,

        [DataEnumConstantName(1)]
        [LocalizeEnumMember("ChangeEntryKindReplacement")]
        Replacement,

        [DataEnumConstantName(2)]
        [LocalizeEnumMember("ChangeEntryKindNew")]
        New,
    }
}
