/*
 * Converts a normalized selection profile into the editor's simplified form: one matcher per
 * element type, each holding rules reduced to an id, master product and four optional size bounds.
 * Matchers follow the caller's element type order. Types the profile lacks get an empty
 * placeholder. Matchers for types not in that list are left out. Sizes are read back from the
 * rules' property filters by bound, the inverse of what the edits applier writes.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementsSelectionProfileSimplifier : IConcurrentJointElementsSelectionProfileSimplifier
{
	private readonly IConcurrentJointElementsPredefinedPropertiesProvider _predefinedProperties;

	public ConcurrentJointElementsSelectionProfileSimplifier(
		IConcurrentJointElementsPredefinedPropertiesProvider predefinedProperties)
	{
		Guard.ThrowIf.Argument.IsNull(predefinedProperties);

		_predefinedProperties = predefinedProperties;
	}

	public JointElementsSelectionProfileSimplifiedForEditor Simplify(
		JointElementsSelectionProfileData normalizedProfile,
		ConstantList<SelectionProfileJointElementType> orderedElementTypes)
	{
		Guard.ThrowIf.Argument.IsNull(normalizedProfile);
		Guard.ThrowIf.Argument.IsStructNotInitialized(orderedElementTypes.IsValid);

		// The output order and membership come from orderedElementTypes, not from the profile's
		// dictionary.
		ConstantList<JointElementMatcherSimplifiedForEditor> orderedMatchers = orderedElementTypes.ToConstantList(
			elementType =>
			{
				if (!normalizedProfile.JointElementMatchers.TryGetValue(elementType, out JointElementMatcher jointElementMatcher))
					return CreateEmptyMatcher(elementType);

				return SimplifyMatcher(elementType, jointElementMatcher);
			});

		return new JointElementsSelectionProfileSimplifiedForEditor(
			normalizedProfile.ProfileId,
			normalizedProfile.Name,
			normalizedProfile.Catalog,
			orderedMatchers);
	}

	/// <summary>
	/// A null id and no rules mark the placeholder, which the edits applier drops if it is still
	/// empty.
	/// </summary>
	private static JointElementMatcherSimplifiedForEditor CreateEmptyMatcher(SelectionProfileJointElementType elementType)
		=> new(elementType, null, ConstantList<JointElementSelectionRuleSimplifiedForEditor>.Empty);

	private JointElementMatcherSimplifiedForEditor SimplifyMatcher(
		SelectionProfileJointElementType elementType,
		JointElementMatcher matcher)
	{
		return new JointElementMatcherSimplifiedForEditor(
			elementType,
			matcher.Id,
			matcher.OrderedSelectionRules.ToConstantList(rule => SimplifyRule(rule)));
	}

	/// <summary>
	/// Only the four size bounds are extracted. Series conditions and other filter details are not
	/// represented in the editor form.
	/// </summary>
	private JointElementSelectionRuleSimplifiedForEditor SimplifyRule(JointElementSelectionRule rule)
	{
		return new JointElementSelectionRuleSimplifiedForEditor(
			rule.Id,
			rule.MasterProductId,
			FindSize(rule, _predefinedProperties.MinWidth),
			FindSize(rule, _predefinedProperties.MaxWidth),
			FindSize(rule, _predefinedProperties.MinHeight),
			FindSize(rule, _predefinedProperties.MaxHeight));
	}

	/// <summary>
	/// Scans every product, connection and property filter and returns the first one whose
	/// signature has the requested bound. Later filters with the same bound are ignored. If none
	/// has the bound, the result is NotSet.
	/// </summary>
	private static CommonValueObjects.OptionalLength FindSize(JointElementSelectionRule rule, JointElementConnectionSizeBound bound)
	{
		foreach (JointElementProductFilter productFilter in rule.ProductFilters)
		{
			foreach (JointElementConnectionFilter connectionFilter in productFilter.ConnectionFilters)
			{
				foreach (JointElementFamilyPropertyFilter propertyFilter in connectionFilter.PropertyFilters)
				{
					JointElementConnectionSizeFilterSignature signature = JointElementConnectionSizeFilters.SignatureOf(connectionFilter, propertyFilter);

					// Filters for other bounds are skipped without inspecting their condition.
					if (signature.Bound != bound)
						continue;

					if (JointElementConnectionSizeFilters.TryGetLength(
						propertyFilter.Condition,
						out Prisarix.Common.ValueObjects.Common.Length length))
					{
						return new CommonValueObjects.OptionalLength(length);
					}

					// The first filter found for the bound must hold a Length. Any other value
					// type stops the simplification with an exception naming the field and the
					// actual type.
					Type valueType = propertyFilter.Condition.ReferenceValue.ConstantValue.Type;

					throw new InvalidOperationException(
						$"Size filter value for field {signature.FieldId} is not a {nameof(Prisarix.Common.ValueObjects.Common.Length)}: {valueType}.");
				}
			}
		}

		return CommonValueObjects.OptionalLength.NotSet;
	}
}
