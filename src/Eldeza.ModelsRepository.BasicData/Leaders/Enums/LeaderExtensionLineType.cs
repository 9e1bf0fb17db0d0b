using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Leaders.Enums
{
    /// <summary>
    /// Перечислитель вариантов типа выносной линии
    /// </summary>
    [DataEnum("{9E22F8F1-13BE-4876-8439-AF6420B70E14}", true)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.ExtensionLineType))]
    public enum LeaderExtensionLineType
    {
        /// <summary>
        /// 1. Линия
        /// </summary>        
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.Line))]
        Line,

        /// <summary>
        /// 2. Открытая стрелка
        /// </summary>        
        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.OpenArrow))]
        OpenArrow,

        /// <summary>
        /// 3. Стрелка (закрытая)
        /// </summary>        
        [DataEnumConstantName(2)]
        [LocalizeEnumMember(nameof(Strings.Arrow))]
        Arrow,

        /// <summary>
        /// 4. Половина стрелки (закрытой)
        /// </summary>        
        [DataEnumConstantName(3)]
        [LocalizeEnumMember(nameof(Strings.HalfArrow))]
        HalfArrow,

        /// <summary>
        /// 5. Засечка
        /// </summary>        
        [DataEnumConstantName(4)]
        [LocalizeEnumMember(nameof(Strings.Serif))]
        Serif,

        /// <summary>
        /// 6. Точка
        /// </summary>        
        [DataEnumConstantName(5)]
        [LocalizeEnumMember(nameof(Strings.Dot))]
        Dot,

        /// <summary>
        /// 7. Отметка уровня
        /// </summary>        
        [DataEnumConstantName(6)]
        [LocalizeEnumMember(nameof(Strings.LevelLeader))]
        LevelLeader,
    }
}
