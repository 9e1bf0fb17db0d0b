/*
 * Finds the first selection rule, in rule order, that a product satisfies. A rule matches when
 * every master-product condition holds and at least one of its product filters matches. A filter
 * matches when each of its connection filters finds an instance for its tag whose field values
 * pass every property condition. The tag-to-instance map comes from the tagged connection points
 * provider once per call and is shared by every rule. Each comparison goes to a comparator chosen
 * by the reference value's type.
 */
using System;
using System.Runtime.CompilerServices;
using Eldeza.ModelsRepository.Connection;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.JointElementsSelectionProfile;
using Eldeza.ModelsRepository.Products;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ValueObjectsComparison;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.JointElementsSelectionProfile;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementsSelectionRulesMatcher : IConcurrentJointElementsSelectionRulesMatcher
{
    private readonly IConcurrentTaggedConnectionPointsProvider _connectionPointsProvider;
    private readonly IConcurrentValueObjectsComparatorsProvider _comparatorsProvider;

    public ConcurrentJointElementsSelectionRulesMatcher(
        IConcurrentTaggedConnectionPointsProvider connectionPointsProvider,
        IConcurrentValueObjectsComparatorsProvider comparatorsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPointsProvider);
        Guard.ThrowIf.Argument.IsNull(comparatorsProvider);

        _connectionPointsProvider = connectionPointsProvider;
        _comparatorsProvider = comparatorsProvider;
    }

    /// <summary>
    /// Rules are tried in order and the loop stops at the first match, so later rules are never
    /// evaluated; with rules [A, B, C], where A fails and B matches, ruleIndex is 1 and C is
    /// skipped. On false, ruleIndex is 0, which is also a valid index, so callers must check the
    /// return value.
    /// </summary>
    public bool TryGetFirstMatchedRuleIndex(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct product,
        JointElementMatcher matcher,
        out int ruleIndex)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(matcher);

        // Built once before the loop so every rule reads the same connection point instances
        // instead of resolving them again per rule.
        var connectionPointsInstancesByTag =
            _connectionPointsProvider.GetConnectionPointInstancesByTag(product);

        for (var i = 0; i < matcher.OrderedSelectionRules.Count; ++i)
        {
            var rule = matcher.OrderedSelectionRules[i];

            if (IsProductMatchingRule(readAccess, product, rule, connectionPointsInstancesByTag))
            {
                ruleIndex = i;
                return true;
            }
        }

        ruleIndex = 0;
        return false;
    }

    private bool IsProductMatchingRule(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct product,
        JointElementSelectionRule rule,
        ConstantDictionary<ConnectionPointTag, IReadOnlyProductInstance> connectionPointInstancesByTag)
    {
        // The && short-circuits, so filters are only checked once the master-product conditions
        // pass.
        return IsProductMatchingMasterProduct(readAccess, product, rule) &&
               IsProductMatchingAnyFilter(rule.ProductFilters, connectionPointInstancesByTag);
    }

    private bool IsProductMatchingMasterProduct(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct product,
        JointElementSelectionRule rule)
    {
        var conditions = rule.MasterProductMatchingConditions;

        // A rule with no conditions matches without loading the master product, even when
        // MasterProductId is absent from the repository.
        if (conditions.Count == 0)
        {
            return true;
        }

        // When the rule has conditions but its master product can't be read, the rule fails.
        if (!readAccess.TryGetProduct(rule.MasterProductId, out var masterProduct))
        {
            return false;
        }

        conditions = rule.MasterProductMatchingConditions;
        foreach (var condition in conditions)
        {
            // Both products must have the field; the product's value is the left operand, the
            // master's value is the right, and the master's field type picks the comparator. Any
            // missing field or false condition ends the check.
            if (!masterProduct.TryGetFieldValue(condition.FamilyFieldId, out var masterFieldValue,
                    out var masterFieldType) ||
                !product.TryGetFieldValue(condition.FamilyFieldId, out var productFieldValue,
                    out var productFieldType) ||
                !IsConditionTrue(productFieldValue, masterFieldValue, masterFieldType, condition.Operator))
            {
                return false;
            }
        }

        return true;
    }

    private bool IsProductMatchingAnyFilter(
        ConstantSet<JointElementProductFilter> productFilters,
        ConstantDictionary<ConnectionPointTag, IReadOnlyProductInstance> connectionPointInstancesByTag)
    {
        // An empty filter set places no restriction on connection points.
        if (productFilters.Count == 0)
        {
            return true;
        }

        // Filters are alternatives: one match is enough.
        foreach (var productFilter in productFilters)
        {
            if (IsProductMatchingFilter(productFilter, connectionPointInstancesByTag))
            {
                return true;
            }
        }

        return false;
    }

    private bool IsProductMatchingFilter(
        JointElementProductFilter productFilter,
        ConstantDictionary<ConnectionPointTag, IReadOnlyProductInstance> connectionPointInstancesByTag)
    {
        // Every connection filter must match; a filter with no connection filters matches any
        // product.
        foreach (var connectionFilter in productFilter.ConnectionFilters)
        {
            if (!IsConnectionPointMatchingFilter(connectionFilter, connectionPointInstancesByTag))
            {
                return false;
            }
        }

        return true;
    }

    private bool IsConnectionPointMatchingFilter(
        JointElementConnectionFilter connectionFilter,
        ConstantDictionary<ConnectionPointTag, IReadOnlyProductInstance> connectionPointInstancesByTag)
    {
        // A tag with no instance in the map fails the filter, including when the map is empty.
        if (!connectionPointInstancesByTag.TryGetValue(connectionFilter.ConnectionPointTag, out var connectionPointInstance))
        {
            return false;
        }

        // All property filters must pass; with none, the tag only needs an instance.
        foreach (var propertyFilter in connectionFilter.PropertyFilters)
        {
            if (!IsPropertyMatchingFilter(connectionPointInstance, propertyFilter))
            {
                return false;
            }
        }

        return true;
    }

    private bool IsPropertyMatchingFilter(
        IReadOnlyProductInstance connectionPointInstance,
        JointElementFamilyPropertyFilter propertyFilter)
    {
        // An instance lacking the filtered field fails the filter.
        if (!connectionPointInstance.TryGetFieldValue(
                propertyFilter.FamilyFieldId,
                out var connectionPointValue,
                out var connectionPointType))
        {
            return false;
        }

        // The stored constant's declared Type, not the instance's field type, selects the
        // comparator.
        var referenceValue = propertyFilter.Condition.ReferenceValue.ConstantValue;
        return IsConditionTrue(connectionPointValue, referenceValue.Value, referenceValue.Type, propertyFilter.Condition.Operator);
    }

    private bool IsConditionTrue(
        object leftOperand,
        object rightOperand,
        Type referenceType,
        ComparisonOperator comparisonOperator)
    {
        // Fails without calling the comparator when no comparator exists for the type or the left
        // operand isn't of its supported type; IsInstanceOfType is false for null, so a null left
        // operand also fails.
        if (!_comparatorsProvider.TryGetComparator(referenceType, out var comparator) ||
            !comparator.SupportedType.IsInstanceOfType(leftOperand))
        {
            return false;
        }

        return comparator.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
    }
}
