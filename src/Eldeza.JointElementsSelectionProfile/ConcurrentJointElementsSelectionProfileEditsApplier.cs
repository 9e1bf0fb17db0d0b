/*
 * Rebuilds a full selection profile from the editor's simplified form and merges in the
 * identifiers held by the original normalized profile. Apply indexes the original rules by id
 * through OriginalRules. It then rebuilds each edited matcher rule by rule. Each rule becomes one
 * series matching condition plus size product filters built from its four optional lengths. Ids of
 * rules, series conditions, product filters, connection filters and property filters are taken
 * from the original wherever it has a matching counterpart. Entries without one are created
 * without an id. The edited data decides what exists, and the original only supplies identities.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Data;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.JointElementsSelectionProfile;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentJointElementsSelectionProfileEditsApplier
	:
		IConcurrentJointElementsSelectionProfileEditsApplier
{
		/// <summary>
		/// Supplies the series condition signature and the four size bounds (min/max width and
		/// height) that every rebuilt rule uses.
		/// </summary>
		private readonly IConcurrentJointElementsPredefinedPropertiesProvider _predefinedProperties;
		/// <summary>
		/// Gives, per element type, the size filter signatures that product filters are built from.
		/// </summary>
		private readonly IConcurrentJointElementSizeFilterSignaturesProvider _sizeFilterSignatures;

	/// <summary>
	/// Both dependencies are guarded against null, so every later call can use them without checks.
	/// </summary>
	public ConcurrentJointElementsSelectionProfileEditsApplier(
		IConcurrentJointElementsPredefinedPropertiesProvider predefinedProperties,
		IConcurrentJointElementSizeFilterSignaturesProvider sizeFilterSignatures)
	{
		Guard.ThrowIf.Argument.IsNull(predefinedProperties);
		Guard.ThrowIf.Argument.IsNull(sizeFilterSignatures);

		_predefinedProperties = predefinedProperties;
		_sizeFilterSignatures = sizeFilterSignatures;
	}

	/// <summary>
	/// Profile id, name and catalog come from the edited profile alone. The original profile is
	/// consulted only to recover ids, so nothing it holds for a removed rule or matcher survives.
	/// </summary>
	public JointElementsSelectionProfileData Apply(
		JointElementsSelectionProfileSimplifiedForEditor editedSimplifiedProfile,
		JointElementsSelectionProfileData normalizedOriginalProfile)
	{
		Guard.ThrowIf.Argument.IsNull(editedSimplifiedProfile);
		Guard.ThrowIf.Argument.IsNull(normalizedOriginalProfile);

		return new JointElementsSelectionProfileData(
			editedSimplifiedProfile.ProfileId,
			editedSimplifiedProfile.Name,
			editedSimplifiedProfile.Catalog,
			ApplyToMatchers(
				editedSimplifiedProfile.OrderedMatchers,
				OriginalRules.Build(normalizedOriginalProfile.JointElementMatchers)));
	}

		/// <summary>
		/// Builds the matcher dictionary keyed by element type, keeping the editor's rule order
		/// inside each matcher.
		/// </summary>
		private ConstantDictionary<
			Eldeza.ModelsRepository.DataProvider.SelectionProfileJointElementType,
			JointElementMatcher> ApplyToMatchers(
		ConstantList<JointElementMatcherSimplifiedForEditor> editedSimplifiedMatchers,
		OriginalRules originalRules)
	{
		var jointElementMatchersBuilder = ConstantDictionary.CreateBuilder<
			Eldeza.ModelsRepository.DataProvider.SelectionProfileJointElementType,
			JointElementMatcher>();

		foreach (JointElementMatcherSimplifiedForEditor editedSimplifiedMatcher in editedSimplifiedMatchers)
		{
			// A matcher with no id and no rules is dropped. This covers the empty placeholder the
			// simplifier creates for an element type the profile lacks, so an untouched
			// placeholder adds no entry. A matcher that has an id but no rules is kept as an empty
			// matcher.
			if (!editedSimplifiedMatcher.MatcherId.HasValue && editedSimplifiedMatcher.OrderedRules.IsEmpty)
				continue;

			// Looked up once per matcher and shared by all of its rules, because the signatures
			// depend only on the element type.
			ConstantList<JointElementConnectionSizeFilterSignature> sizeFilterSignatures =
				_sizeFilterSignatures.GetSizeFilterSignaturesOrThrow(editedSimplifiedMatcher.ElementType);

			var jointElementMatcher = new JointElementMatcher(
				editedSimplifiedMatcher.MatcherId,
				editedSimplifiedMatcher.OrderedRules.ToConstantList(
					editedRule =>
					{
						// New rules, and ids the original does not hold, get null, so their
						// conditions and filters are created without ids.
						JointElementSelectionRule? originalRule = originalRules.GetRuleOrNull(editedRule.RuleId);

						return ApplyToRule(editedRule, originalRule, sizeFilterSignatures);
					}));

			jointElementMatchersBuilder.Add(editedSimplifiedMatcher.ElementType, jointElementMatcher);
		}

		return jointElementMatchersBuilder.MoveToConstant();
	}

	/// <summary>
	/// The result has exactly one master product matching condition, the series one, and product
	/// filters rebuilt from the edited sizes. Any other condition the original rule had is not
	/// carried over.
	/// </summary>
	private JointElementSelectionRule ApplyToRule(
		JointElementSelectionRuleSimplifiedForEditor editedRule,
		JointElementSelectionRule? originalRule,
		ConstantList<JointElementConnectionSizeFilterSignature> sizeFilterSignatures)
	{
		JointElementMasterProductMatchingConditionSignature seriesSignature =
			_predefinedProperties.SeriesMatchingConditionSignature;

		// SingleOrDefault throws if more than one original condition has the series signature. If
		// there is none, or no original rule, the id passed on is null.
		JointElementMasterProductMatchingCondition originalSeriesCondition = originalRule?.MasterProductMatchingConditions
			.SingleOrDefault(condition => condition.IsSameSignature(seriesSignature));

		var masterProductMatchingCondition = new JointElementMasterProductMatchingCondition(
			originalSeriesCondition?.Id,
			seriesSignature);

		// Ids are recovered from the original rule's only product filter. SingleOrDefault throws
		// when it has more than one, and none yields JointElementExistingSizeFilterIds.None.
		ConstantSet<JointElementProductFilter> productFilters = JointElementConnectionSizeFilters.CreateProductFilters(
			sizeFilterSignatures,
			MapSizesToBounds(editedRule),
			ExistingIdsOf(originalRule?.ProductFilters.SingleOrDefault()));

		return new JointElementSelectionRule(
			editedRule.RuleId,
			editedRule.MasterProductId,
			ConstantSet.Create(masterProductMatchingCondition),
			productFilters);
	}

	/// <summary>
	/// Only lengths that are set become entries. For example, a rule with MinWidth set and the
	/// other three unset yields a dictionary with a single entry keyed by the MinWidth bound.
	/// </summary>
	private ConstantDictionary<JointElementConnectionSizeBound, Prisarix.Common.ValueObjects.Common.Length> MapSizesToBounds(
		JointElementSelectionRuleSimplifiedForEditor editedRule)
	{
		var sizes = ConstantDictionary.CreateBuilder<
			JointElementConnectionSizeBound,
			Prisarix.Common.ValueObjects.Common.Length>();

		AddIfLengthSet(
			ref sizes,
			_predefinedProperties.MinWidth,
			editedRule.MinWidth);

		AddIfLengthSet(
			ref sizes,
			_predefinedProperties.MaxWidth,
			editedRule.MaxWidth);

		AddIfLengthSet(
			ref sizes,
			_predefinedProperties.MinHeight,
			editedRule.MinHeight);

		AddIfLengthSet(
			ref sizes,
			_predefinedProperties.MaxHeight,
			editedRule.MaxHeight);

		return sizes.MoveToConstant();
	}

	/// <summary>
	/// The builder is passed by ref so the additions land in the caller's variable rather than in a
	/// copy.
	/// </summary>
	private static void AddIfLengthSet(
		ref ConstantDictionary<JointElementConnectionSizeBound, Prisarix.Common.ValueObjects.Common.Length>.Builder sizes,
		JointElementConnectionSizeBound bound,
		CommonValueObjects.OptionalLength length)
	{
		if (length.ValueIsSet)
			sizes.Add(bound, length.Value);
	}

	/// <summary>
	/// Collects the original filter ids so that filters recreated with the same connection point
	/// tag or size signature can reuse them.
	/// </summary>
	private static JointElementExistingSizeFilterIds ExistingIdsOf(JointElementProductFilter? originalProductFilter)
	{
		if (originalProductFilter is null)
			return JointElementExistingSizeFilterIds.None;

		var connectionFilterIds = ConstantDictionary.CreateBuilder<
			Eldeza.HVAC.ValueObjects.ConnectionPointTag,
			JointElementConnectionFilterId>();

		var familyPropertyFilterIds = ConstantDictionary.CreateBuilder<
			JointElementConnectionSizeFilterSignature,
			JointElementFamilyPropertyFilterId>();

		foreach (JointElementConnectionFilter connectionFilter in originalProductFilter.ConnectionFilters)
		{
			// Connection filters without an id are skipped. Their property filters are still
			// scanned.
			if (connectionFilter.Id is JointElementConnectionFilterId connectionFilterId)
				connectionFilterIds.Add(connectionFilter.ConnectionPointTag, connectionFilterId);

			foreach (JointElementFamilyPropertyFilter familyPropertyFilter in connectionFilter.PropertyFilters)
			{
				if (familyPropertyFilter.Id is not JointElementFamilyPropertyFilterId familyPropertyFilterId)
					continue;

				// Keyed by the signature derived from the connection and property filter, which is
				// the same key the rebuilt filters are identified by.
				JointElementConnectionSizeFilterSignature signature = JointElementConnectionSizeFilters.SignatureOf(
					connectionFilter,
					familyPropertyFilter);

				familyPropertyFilterIds.Add(signature, familyPropertyFilterId);
			}
		}

		return new JointElementExistingSizeFilterIds(
			originalProductFilter.Id,
			connectionFilterIds.MoveToConstant(),
			familyPropertyFilterIds.MoveToConstant());
	}

	private readonly partial struct OriginalRules
	{
		private readonly ConstantDictionary<
			JointElementSelectionRuleId,
			JointElementSelectionRule> _rulesById;

		private OriginalRules(ConstantDictionary<JointElementSelectionRuleId, JointElementSelectionRule> rulesById)
		{
			_rulesById = rulesById;
		}

		/// <summary>
		/// Flattens the rules of every matcher into a single id lookup, ignoring which element type
		/// they belonged to.
		/// </summary>
		public static OriginalRules Build(
			ConstantDictionary<
				Eldeza.ModelsRepository.DataProvider.SelectionProfileJointElementType,
				JointElementMatcher> jointElementMatchers)
		{
			// Rejects a default, uninitialized dictionary struct before it is enumerated.
			Guard.ThrowIf.Argument.IsStructNotInitialized(jointElementMatchers.IsValid);

			var rulesById = ConstantDictionary.CreateBuilder<
				JointElementSelectionRuleId,
				JointElementSelectionRule>();

			foreach (JointElementMatcher jointElementMatcher in jointElementMatchers.Values)
			{
				foreach (JointElementSelectionRule jointElementSelectionRule in jointElementMatcher.OrderedSelectionRules)
				{
					if (jointElementSelectionRule.Id is JointElementSelectionRuleId jointElementSelectionRuleId)
						rulesById.TryAdd(jointElementSelectionRuleId, jointElementSelectionRule);
				}
			}

			return new OriginalRules(rulesById.MoveToConstant());
		}

		/// <summary>
		/// The original rule of the id; null for a new rule (no id) or an id the original profile does not hold.
		/// </summary>
		public JointElementSelectionRule? GetRuleOrNull(JointElementSelectionRuleId? ruleId)
		{
			return ruleId is { } id && _rulesById.TryGetValue(id, out JointElementSelectionRule? rule) ? rule : null;
		}
	}
}
