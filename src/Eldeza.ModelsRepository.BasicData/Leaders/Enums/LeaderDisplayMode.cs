using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Leaders.Enums
{
    /// <summary>
    /// Перечислитель вариантов отображения
    /// </summary>
    [DataEnum("{283942D0-03E0-4628-9DC6-8BF0F5F234E4}", true)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.LeaderDisplayMode))]
    public enum LeaderDisplayMode
    {
        /// <summary>
        /// 1. Вправо
        /// </summary>        
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.Right))]
        Right,

        /// <summary>
        /// 2. Влево.
        /// </summary>        
        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.Left))]
        Left,
    }
}
