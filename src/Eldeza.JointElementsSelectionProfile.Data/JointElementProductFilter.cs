using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
///  	Задает требования (ограничения) на выбираемое изделие. В качестве подходящих изделий могут быть выбраны
/// 	только такие, которые соответствуют всем указанным в ограничениях требованиям. При этом, требования всегда указаны, 
/// 	как "класс субстанций в позиции", и никогда - как "экземплярные типы субстанций в позиции". Это обусловлено спецификой
/// 	того, какие свойства в поиском аналогов используются для задания "диапазонных" фильтров. 	
/// </summary>
public sealed class JointElementProductFilter : IEquatable<JointElementProductFilter>
{
	public JointElementProductFilter(
		JointElementProductFilterId? id,
		ConstantSet<JointElementConnectionFilter> connectionFilters)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(connectionFilters.IsValid, nameof(connectionFilters));

		Id = id;
		ConnectionFilters = connectionFilters;

		// The hash is computed once in the constructor. This holds only because Id and
		// ConnectionFilters are get-only and the set is write-protected.
		_hashCode = HashCode.Combine(
			id, 
			ConstantSetUtils.GetHashCode(connectionFilters));
	}


	public JointElementProductFilterId? Id { get; }
	
	public ConstantSet<JointElementConnectionFilter> ConnectionFilters { get; }
	
	
	public bool Equals(JointElementProductFilter? other)
	{
		if (other is null)
			return false; 
		
		if (ReferenceEquals(this, other))
			return true;
	
		// Filters are compared as sets, so their order does not affect equality. The cached hash
		// has to stay order-independent to agree with this.
		return Id == other.Id && ConnectionFilters.SetEquals(other.ConnectionFilters);
	}
	

	public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is JointElementProductFilter other && Equals(other);

	public override int GetHashCode() => _hashCode;


	private readonly int _hashCode;
}
