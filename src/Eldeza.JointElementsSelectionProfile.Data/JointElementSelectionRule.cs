/*
 * Describes one rule for choosing equipment for a joint element. A rule has an optional rule id, a
 * master product, a set of matching conditions on that product and a set of product filters.
 * Equality is by value, and both sets are compared by contents rather than order. The hash code is
 * built from the same four parts.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// 	Правило по выбору оборудования на элемент присоединения 
/// </summary>
public sealed class JointElementSelectionRule
	: IEquatable<JointElementSelectionRule>
{
	public JointElementSelectionRule(
		JointElementSelectionRuleId? id,
		ProductId masterProductId,
		ConstantSet<JointElementMasterProductMatchingCondition> masterProductMatchingConditions,
		ConstantSet<JointElementProductFilter> productFilters)
	{
		// Default-initialized sets are rejected, so both set properties can be used without
		// further checks.
		Guard.ThrowIf.Argument.IsStructNotInitialized(masterProductMatchingConditions.IsValid, nameof(masterProductMatchingConditions));
		Guard.ThrowIf.Argument.IsStructNotInitialized(productFilters.IsValid, nameof(productFilters));
		
		Id = id;
		MasterProductId = masterProductId;
		MasterProductMatchingConditions = masterProductMatchingConditions;
		ProductFilters = productFilters;
	}
	

	public JointElementSelectionRuleId? Id { get; }

	public ProductId MasterProductId { get; }
	
	public ConstantSet<JointElementMasterProductMatchingCondition> MasterProductMatchingConditions { get; }

	public ConstantSet<JointElementProductFilter> ProductFilters { get; }
	
	
	public bool Equals(JointElementSelectionRule? other)
	{
		if (other is null)
			return false;
		
		if (ReferenceEquals(this, other)) 
			return true;
		
		// Set comparison ignores order, so two rules whose conditions or filters are listed
		// differently are still equal. This keeps Equals consistent with the set-content hashes in
		// GetHashCode.
		return 
			Id == other.Id && 
			MasterProductId == other.MasterProductId &&
			MasterProductMatchingConditions.SetEquals(other.MasterProductMatchingConditions) &&
			ProductFilters.SetEquals(other.ProductFilters);
	}

	public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is JointElementSelectionRule other && Equals(other);

	public override int GetHashCode() => 
		HashCode.Combine(
			Id, 
			MasterProductId, 
			ConstantSetUtils.GetHashCode(MasterProductMatchingConditions), 
			ConstantSetUtils.GetHashCode(ProductFilters));
}
