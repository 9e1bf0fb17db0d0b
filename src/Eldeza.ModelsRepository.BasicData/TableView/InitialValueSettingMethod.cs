/*
 * Lists the localized choices for InitialValueSettingMethod in ITableViewGroup.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    [DataEnum("1DECDB19-D833-432E-99EC-A084C6EDC661")]
    [LocalizeEnum(typeof(Strings), nameof(Strings.InitialValueSettingMethod))]
    public enum InitialValueSettingMethod
    {
        /// <summary>
        /// The members take implicit values 0 and 1, matching their DataEnumConstantName numbers,
        /// so reordering them would change the enum values but not the attribute numbers.
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.StartOver))]
        StartOver,

        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.ContinuePrevious))]
        ContinuePrevious
    }
}
