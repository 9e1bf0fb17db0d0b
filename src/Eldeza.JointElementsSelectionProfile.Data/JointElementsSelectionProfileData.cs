using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// 	Модель для Профиля по выбору типа оборудования на элемент присоединения
/// </summary>
public sealed class JointElementsSelectionProfileData : IEquatable<JointElementsSelectionProfileData>
{
	/// <summary>
	/// The matchers dictionary must be initialized, and name and catalog must not be null. Empty
	/// strings are accepted.
	/// </summary>
	public JointElementsSelectionProfileData(
		ProductId profileId, 
		string name,
		string catalog,
		ConstantDictionary<SelectionProfileJointElementType, JointElementMatcher> jointElementMatchers)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(jointElementMatchers.IsValid, nameof(jointElementMatchers));
		Guard.ThrowIf.Argument.IsNull(catalog, nameof(catalog));
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));

		ProfileId = profileId;
		Name = name;
		Catalog = catalog;
		JointElementMatchers = jointElementMatchers;
	}


	/// <summary>
	/// 	Номер семейства профиля в каталоге
	/// </summary>
	public ProductId ProfileId { get; }
	
	/// <summary>
	/// 	Название профиля
	/// </summary>
	public string Name { get; }
	
	/// <summary>
	/// 	Номер каталога, к которому относится это семейство
	/// </summary>
	public string Catalog { get; }
	
	/// <summary>
	/// 	Тип оборудования - элемент присоединения: список сопоставителей и правил сопоставления
	/// </summary>
	public ConstantDictionary<SelectionProfileJointElementType, JointElementMatcher> JointElementMatchers { get; }
	
	public bool Equals(JointElementsSelectionProfileData? other)
	{
		if (other is null)
			return false;
		
		if (ReferenceEquals(this, other))
			return true;
		
		// Names and catalogs are compared ordinally, so a difference in case counts as a
		// difference. Matchers are compared by content rather than by reference.
		return 
			ProfileId == other.ProfileId &&
			String.Equals(Name, other.Name, StringComparison.Ordinal) &&
			String.Equals(Catalog, other.Catalog, StringComparison.Ordinal) &&
			JointElementMatchers.ContentEqual(other.JointElementMatchers);
	}

    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is JointElementsSelectionProfileData other && Equals(other);

    /// <summary>
    /// The content hash of the dictionary keeps this consistent with ContentEqual. The strings use
    /// their default ordinal hash.
    /// </summary>
    public override int GetHashCode() => 
	    HashCode.Combine(
		    ProfileId, 
		    Name,
		    Catalog,
		    ConstantDictionaryUtils.GetContentHashCode(JointElementMatchers));
}
