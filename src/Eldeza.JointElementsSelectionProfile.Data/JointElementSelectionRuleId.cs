using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// 	Номер из каталога правил или нет (тогда правило в дереве и есть каталожное)
/// </summary>
public readonly partial struct JointElementSelectionRuleId : IEquatable<JointElementSelectionRuleId>
{
	/// <summary>
	/// Same shape as JointElementProductFilterId: equality compares the wrapped FamilyId.
	/// </summary>
	public JointElementSelectionRuleId(in FamilyId value) => _value = value;


	public bool Equals(JointElementSelectionRuleId other) => _value.Equals(other._value);

	public override int GetHashCode() => _value.GetHashCode();

	public override bool Equals(object? obj) => obj is JointElementSelectionRuleId other && Equals(other);
		
	public static bool operator ==(JointElementSelectionRuleId left, JointElementSelectionRuleId right) => left.Equals(right);
	
	public static bool operator !=(JointElementSelectionRuleId left, JointElementSelectionRuleId right) => !(left == right);


	private readonly FamilyId _value;
}
