using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Leaders.Enums
{
    /// <summary>
    /// Перечислитель вариантов привязки надписи к точке его отображения
    /// </summary>
    [DataEnum("{0FABD309-ABAD-40BA-B3B3-C252588C9964}", true)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.AttachmentPoint))]
    public enum LeaderAttachmentPoint
    {
        /// <summary>
        /// 1. Нижний левый угол.
        /// </summary>        
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.BottomLeft))]
        BottomLeft,

        /// <summary>
        /// 2. Нижний правый угол
        /// </summary>       
        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.BottomRight))]
        BottomRight,

        /// <summary>
        /// 3. Внизу по центру.
        /// </summary>        
        [DataEnumConstantName(2)]
        [LocalizeEnumMember(nameof(Strings.BottomCenter))]
        BottomCenter,

        /// <summary>
        /// 4. Верхний левый угол.
        /// </summary>        
        [DataEnumConstantName(3)]
        [LocalizeEnumMember(nameof(Strings.TopLeft))]
        TopLeft,

        /// <summary>
        /// 5. Верхний правый угол.
        /// </summary>        
        [DataEnumConstantName(4)]
        [LocalizeEnumMember(nameof(Strings.TopRight))]
        TopRight,

        /// <summary>
        /// 6. Вверху по центру.
        /// </summary>        
        [DataEnumConstantName(5)]
        [LocalizeEnumMember(nameof(Strings.TopCenter))]
        TopCenter,

        /// <summary>
        /// 7. Середина слева.
        /// </summary>        
        [DataEnumConstantName(6)]
        [LocalizeEnumMember(nameof(Strings.MiddleLeft))]
        MiddleLeft,

        /// <summary>
        /// 8. Середина справа.
        /// </summary>        
        [DataEnumConstantName(7)]
        [LocalizeEnumMember(nameof(Strings.MiddleRight))]
        MiddleRight,
    }
}
