/*
 * Wipeout lists three modes as a data enum, and its localized title comes from the HideBackground
 * resource string.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Leaders.Enums
{
    /// <summary>
    /// Each member's DataEnumConstantName number equals its integer value, from 0 to 2.
    /// </summary>
    [DataEnum("{c42a4a70-1d1f-4f33-8cd7-9b505419898a}", true)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.HideBackground))]
    public enum Wipeout
    {
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("None")]
        None = 0,

        [DataEnumConstantName(1)]
        [LocalizeEnumMember("TextOnly")]
        TextOnly = 1,

        [DataEnumConstantName(2)]
        [LocalizeEnumMember("WholeLeader")]
        WholeLeader = 2
    }
}
