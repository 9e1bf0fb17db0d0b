using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// 	Модель для Профиля по выбору типа оборудования на элемент присоединения. Данная реализация предназначена для использования только
/// 		1. В Редакторе профилей выбора оборудования, когда пользователю предоставляется возможность совместного редактирования
/// 			всех правил разом в табличном виде. Конечно, в данном случае мы не можем совершенно работать со случаем, когда 
/// 			либо сопоставителей, либо фильтров больше, чем 1.
/// </summary>
public sealed class JointElementsSelectionProfileSimplifiedForEditor
	: IEquatable<JointElementsSelectionProfileSimplifiedForEditor>
{
	/// <summary>
	/// Same guards as JointElementsSelectionProfileData, but the matchers here are an ordered list
	/// rather than a dictionary keyed by element type.
	/// </summary>
	public JointElementsSelectionProfileSimplifiedForEditor(
		ProductId profileId, 
		string name,
		string catalog,
		ConstantList<JointElementMatcherSimplifiedForEditor> orderedMatchers)
	{
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));
		Guard.ThrowIf.Argument.IsNull(catalog, nameof(catalog));
		Guard.ThrowIf.Argument.IsStructNotInitialized(orderedMatchers.IsValid, nameof(orderedMatchers));

		ProfileId = profileId;
		Name = name;
		Catalog = catalog;
		OrderedMatchers = orderedMatchers;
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
	/// 	Тип оборудования и Список правил по оборудованию
	/// </summary>
	public ConstantList<JointElementMatcherSimplifiedForEditor> OrderedMatchers { get; }
	
	
	public bool Equals(JointElementsSelectionProfileSimplifiedForEditor? other)
	{
		if (other is null)
			return false;
		
		if (ReferenceEquals(this, other))
			return true;
		
		// The order of the matchers is significant. SequenceEqual makes a reordered list count as
		// a change, unlike the dictionary-based profile model.
		return
			ProfileId == other.ProfileId &&
			String.Equals(Name, other.Name, StringComparison.Ordinal) &&
			String.Equals(Catalog, other.Catalog, StringComparison.Ordinal) &&
			OrderedMatchers.SequenceEqual(other.OrderedMatchers);
	}

	public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is JointElementsSelectionProfileSimplifiedForEditor other && Equals(other);

	public override int GetHashCode() => 
		HashCode.Combine(
			ProfileId, 
			Name, 
			Catalog, 
			ConstantListUtils.GetHashCode(OrderedMatchers));
}
