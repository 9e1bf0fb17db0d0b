using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// 	Номер из каталога фильтров или нет (тогда фильтр в дереве и есть каталожный)
/// </summary>
public readonly partial struct JointElementProductFilterId : IEquatable<JointElementProductFilterId>
{
	/// <summary>
	/// Wraps a FamilyId. Equality and the == and != operators delegate to
	/// Equals(JointElementProductFilterId), which compares the wrapped FamilyId.
	/// </summary>
	public JointElementProductFilterId(in FamilyId value) => _value = value;

	
	public bool Equals(JointElementProductFilterId other) => _value.Equals(other._value);

	public override int GetHashCode() => _value.GetHashCode();

	public override bool Equals(object? obj) => obj is JointElementProductFilterId other && Equals(other);

	public static bool operator ==(JointElementProductFilterId left, JointElementProductFilterId right) => left.Equals(right);
	
	public static bool operator !=(JointElementProductFilterId left, JointElementProductFilterId right) => !(left == right);


	private readonly FamilyId _value;
}
