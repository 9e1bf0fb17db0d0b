using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// 	Номер из каталога фильтров или нет (тогда фильтр в дереве и есть каталожный)
/// </summary>
public readonly partial struct JointElementProductFilterId : IEquatable<JointElementProductFilterId>
{
	/// <summary>
	/// Wraps a FamilyId. Equality and the == and != operators delegate to
	/// Equals(JointElementProductFilterId), which is declared in the other part of this partial
	/// struct.
	/// </summary>
	public JointElementProductFilterId(in FamilyId value) => _value = value;

	
	public override bool Equals(object? obj) => obj is JointElementProductFilterId other && Equals(other);

	public static bool operator ==(JointElementProductFilterId left, JointElementProductFilterId right) => left.Equals(right);
	
	public static bool operator !=(JointElementProductFilterId left, JointElementProductFilterId right) => !(left == right);


	private readonly FamilyId _value;
}
