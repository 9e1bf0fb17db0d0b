using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;
using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Describes the condition to meet for the filter by family to match.
///</summary>
[DataEnum("7952E298-527E-45D3-8826-51E876E9D84A")]
[LocalizeEnum(typeof(Strings), "ImposedCondition")]
[PublicAPI]
public enum FilterByFamilyCondition
{
	///<summary>
	/// Include the family in the result.
	///</summary>
	[DataEnumConstantName(0)]
	[LocalizeEnumMember("ElementContainsThisOption")]
	Contains = 0,

	///<summary>
	/// Exclude the family from the result.
	///</summary>
	[DataEnumConstantName(1)]
	[LocalizeEnumMember("ElementDoesNotContainThisOption")]
	NotContains = 1,

	///<summary>
	/// The family gives the properties a reference value formula may read.
	///</summary>
	[DataEnumConstantName(2)]
	[LocalizeEnumMember("ElementProvidesReferenceValueFormulaProperties")]
	ReferenceValueFormulaProvider = 2
}
