using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Leaders.Enums
{
    /// <summary>
    /// Перечислитель вариантов привязки условного обозначения и надписи
    /// </summary>
    [DataEnum("5C266ADC-200F-4E39-95CA-D6E3B15806C0", false)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.LeaderPositionBindingKind))]
    public enum LeaderPositionBindingKind
    {
        /// <summary>
        /// 1. Условное обозначение или надпись не привязано к чертежу/объекту IFC.
        /// </summary>        
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.LeaderDoesNotFollowObject))]
        None,

        /// <summary>
        /// 2. к чертежу/объекту IFC привязана выносная линия.
        /// </summary>        
        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.LeaderExtensionLineFollowsObject))]
        ExtensionLineOnly,

        /// <summary>
        /// 3. К объекту привязано всё условное обозначение или надпись.
        /// </summary>        
        [DataEnumConstantName(2)]
        [LocalizeEnumMember(nameof(Strings.WholeLeaderFollowsObject))]
        WholeLeader
    }
}
