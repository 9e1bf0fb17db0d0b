/*
 * Holds one element type's matcher as the editor sees it: the element type, an optional matcher id
 * and an ordered list of simplified rules. Equality and the hash code compare all three by value.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.Data;

public sealed class JointElementMatcherSimplifiedForEditor : IEquatable<JointElementMatcherSimplifiedForEditor>
{		
	public JointElementMatcherSimplifiedForEditor(
		SelectionProfileJointElementType elementType,
		JointElementMatcherId? matcherId,
		ConstantList<JointElementSelectionRuleSimplifiedForEditor> orderedRules)
	{
		// Both guards reject default-initialized structs, so only MatcherId may be left empty
		// (null).
		Guard.ThrowIf.Argument.IsStructNotInitialized(elementType.IsValid, nameof(elementType));
		Guard.ThrowIf.Argument.IsStructNotInitialized(orderedRules.IsValid, nameof(orderedRules));

		ElementType = elementType;
		MatcherId = matcherId;
		OrderedRules = orderedRules;
	}


	public SelectionProfileJointElementType ElementType { get; }

	public JointElementMatcherId? MatcherId { get; }
	
	public ConstantList<JointElementSelectionRuleSimplifiedForEditor> OrderedRules { get; }

	
	public bool Equals(JointElementMatcherSimplifiedForEditor? other)
	{
		if (ReferenceEquals(this, other))
			return true;

		if (other is null)
			return false;

		// Rules are compared in order, so the same rules listed differently make two matchers
		// unequal. Two null MatcherId values count as equal.
		return
			ElementType == other.ElementType &&
			MatcherId == other.MatcherId &&
			OrderedRules.SequenceEqual(other.OrderedRules);
	}

	public override bool Equals(object? obj) => obj is JointElementMatcherSimplifiedForEditor other && Equals(other);

	public override int GetHashCode() =>
		HashCode.Combine(ElementType, MatcherId, ConstantListUtils.GetHashCode(OrderedRules));
}
