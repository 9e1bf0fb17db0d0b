/*
 * Matches every product in the repository against a selection profile and records, for each match,
 * its element type and the index of the first rule that matched. A product counts only if it has
 * an equipment type, the profile has a matcher for that type, and the rules matcher reports a
 * matched rule. Products failing any of these are left out of the result.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementsSelectionProfileMatcher : IConcurrentJointElementsSelectionProfileMatcher
{
	private readonly IConcurrentJointElementsSelectionRulesMatcher _rulesMatcher;

	public ConcurrentJointElementsSelectionProfileMatcher(IConcurrentJointElementsSelectionRulesMatcher rulesMatcher)
	{
		Guard.ThrowIf.Argument.IsNull(rulesMatcher);

		_rulesMatcher = rulesMatcher;
	}

	public ConstantDictionary<ProductId, JointElementsProfileMatch> GetMatchingProducts(
		IRepositoryReadAccess readAccess,
		JointElementsSelectionProfileData profile)
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		Guard.ThrowIf.Argument.IsNull(profile);

		var matchBuilder = ConstantDictionary.CreateBuilder<ProductId, JointElementsProfileMatch>();

		// Every repository product is scanned, so the cost grows with the repository size rather
		// than the profile size.
		foreach (IReadOnlyProduct product in readAccess.GetProducts().ToReadOnly())
		{
			if (TryMatch(readAccess, product, profile, out JointElementsProfileMatch match))
				matchBuilder.Add(product.Id, match);
		}

		return matchBuilder.MoveToConstant();
	}

	private bool TryMatch(
		IRepositoryReadAccess readAccess,
		IReadOnlyProduct product,
		JointElementsSelectionProfileData profile,
		out JointElementsProfileMatch match)
	{
		// The conditions short-circuit in order: the equipment type is needed to find the matcher,
		// and the matcher is needed to run its rules.
		if (!product.TryGetEquipmentType(out SelectionProfileJointElementType equipmentType) ||
			!profile.JointElementMatchers.TryGetValue(equipmentType, out JointElementMatcher jointElementMatcher) ||
			!_rulesMatcher.TryGetFirstMatchedRuleIndex(readAccess, product, jointElementMatcher, out int ruleIndex))
		{
			match = default;
			return false;
		}

		// For example, a product whose type's matcher first matches at rule index 2 is recorded as
		// that type with index 2.
		match = new JointElementsProfileMatch(equipmentType, ruleIndex);
		return true;
	}
}
