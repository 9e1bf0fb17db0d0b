using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
///  	Соответствие инженерной системы, всех её позиций и материалов профилю выбора оборудования "Профиль совместимостей оборудования с элементами подключения"
/// </summary>
[StructShouldBeCheckedBeforeUse("IsValid")]
public readonly record struct JointElementsProfileMatch(
	SelectionProfileJointElementType EquipmentType,			///< Требуемый тип оборудования по профилю
	int MatchedRuleIndex			///< Номер совпавшего правила, если всё совпало
)
{
	/// <summary>
	/// A default instance has an invalid EquipmentType and so reports false here. The attribute
	/// requires callers to check IsValid before reading MatchedRuleIndex.
	/// </summary>
	public bool IsValid => EquipmentType.IsValid;
}
