using Eldeza.DataEnum;
using Eldeza.Localization;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Количество штампов согласования.
    /// </summary>
    [DataEnum("1EFB002E-5EE7-4C8A-A8B5-2EC81C599289", true)]
    [LocalizeEnum(typeof(Resources.Strings), "ApprovalStamp")]
    public enum ApprovalStampCount
    {
        /// <summary>
        /// Без штампа согласования.
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("WithoutStamp")]
        WithoutStamp = 0,

        /// <summary>
        /// Один штамп согласования.
        /// </summary>
        [DataEnumConstantName(1)]
        [LocalizeEnumMember("OneApprovalStamp")]
        OneStamp = 1,

        /// <summary>
        /// Два штампа согласования.
        /// </summary>
        [DataEnumConstantName(2)]
        [LocalizeEnumMember("TwoApprovalStamps")]
        TwoStamps = 2,

        /// <summary>
        /// Три штампа согласования.
        /// </summary>
        [DataEnumConstantName(3)]
        [LocalizeEnumMember("ThreeApprovalStamps")]
        ThreeStamps = 3
    }
}
