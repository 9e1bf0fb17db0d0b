/*
 * Checks the data types of the joint elements selection profile. Routed product filters chain
 * allowed and excluded sets, and size bounds pick the stricter of two limits. Selection rules
 * compare their conditions as sets while matchers compare their rule lists in order, and type
 * names fall back to a default. Shared helpers make fresh repository ids, one width field and
 * lengths given in millimetres.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The joint elements selection profile's data (Eldeza.JointElementsSelectionProfile.Data): the routed products' filter chain, the size
/// bounds' strictness, the rules' and matchers' equality, and the element type names.
/// </summary>
public sealed class JointElementsSelectionProfileTests
{
    private static RepositoryObjectId NewId() => new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

    private static readonly FamilyFieldId Width = new(new FamilyFacadeId(Guid.NewGuid()), new DataValueFieldId("W"));

    /// <summary>
    /// Converts millimetres to a Length through metres, so Mm(80) is 0.08 m.
    /// </summary>
    private static Length Mm(double value) => Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(value / 1000));

    [Fact]
    public void FilterChainPassesOnlyWhatEveryStepPassesAndLeavesEarlierStepsAlone()
    {
        ProductId allowed = new(NewId()), excluded = new(NewId()), other = new(NewId());
        // Chains a filter that allows only allowed and excluded onto the pass-all filter, so the
        // result passes just those two.
        RoutedProductFilter onlyTwo = RoutedProductFilter.AnyProductAllowed.AddExplicitlyAllowedProductsFiltering(ConstantSet.Create(allowed, excluded));
        // Adds an exclusion on top, so a product passes only if both steps pass it; onlyTwo itself
        // still passes excluded, as the asserts below show.
        RoutedProductFilter oneLeft = onlyTwo.AddExplicitlyExcludedProductsFiltering(ConstantSet.Create(excluded));

        Assert.True(RoutedProductFilter.AnyProductAllowed.IsProductAllowed(other));
        Assert.Equal(new[] { true, true, false }, new[] { allowed, excluded, other }.Select(onlyTwo.IsProductAllowed));
        Assert.Equal(new[] { true, false, false }, new[] { allowed, excluded, other }.Select(oneLeft.IsProductAllowed));
    }

    [Fact]
    public void LowerBoundTakesTheLargerLimitUpperTheSmallerAndOthersHaveNoOrder()
    {
        // For a lower bound the stricter of 50 mm and 80 mm is the larger, 80 mm; for an upper
        // bound it is the smaller, 50 mm.
        Assert.Equal(Mm(80), JointElementConnectionSizeBound.Lower(Width).GetStrictest(Mm(50), Mm(80)));
        Assert.Equal(Mm(50), JointElementConnectionSizeBound.Upper(Width).GetStrictest(Mm(50), Mm(80)));
        // Equal has no stricter side, so GetStrictest throws instead of choosing one.
        Assert.Throws<InvalidOperationException>(() => new JointElementConnectionSizeBound(Width, ComparisonOperator.Equal).GetStrictest(Mm(50), Mm(80)));
        // A default field id is refused when the bound is built.
        Assert.Throws<ArgumentException>(() => JointElementConnectionSizeBound.Lower(default));
    }

    [Fact]
    public void RulesCompareTheirConditionsAsSetsMatchersTheirRulesInOrder()
    {
        var family = new FamilyId(NewId());
        ProductId master = new(NewId());
        var greater = new JointElementMasterProductMatchingCondition(null, Width, ComparisonOperator.Greater);
        var less = new JointElementMasterProductMatchingCondition(new JointElementMasterProductMatchingConditionId(family), Width, ComparisonOperator.Less);
        // Local factory for rules that differ only in their conditions; they all share one id, one
        // master product and an empty product filter set.
        JointElementSelectionRule Rule(params JointElementMasterProductMatchingCondition[] conditions) =>
            new(new JointElementSelectionRuleId(family), master, ConstantSet.CreateBuilder(conditions).MoveToConstant(), ConstantSet<JointElementProductFilter>.Empty);
        JointElementSelectionRule first = Rule(greater, less), second = Rule(less);

        // The conditions go into a set, so (greater, less) equals (less, greater) and order does
        // not matter.
        Assert.Equal(first, Rule(less, greater));
        Assert.NotEqual(first, second);
        // Two matcher ids built from equal family ids compare equal, so matchers with the same
        // rule list are equal.
        Assert.Equal(new JointElementMatcher(new JointElementMatcherId(family), ConstantList.Create(first, second)),
            new JointElementMatcher(new JointElementMatcherId(new FamilyId(family.DataObjectId)), ConstantList.Create(first, second)));
        // Matchers compare their rule lists in order, so swapping first and second makes them
        // unequal even though both ids are null.
        Assert.NotEqual(new JointElementMatcher(null, ConstantList.Create(first, second)), new JointElementMatcher(null, ConstantList.Create(second, first)));
        // A signature holds only the field and the operator, so the condition's own id plays no
        // part in the match.
        Assert.True(less.IsSameSignature(new JointElementMasterProductMatchingConditionSignature(Width, ComparisonOperator.Less)));
        // A default rule list is refused.
        Assert.Throws<ArgumentException>(() => new JointElementMatcher(null, default));
    }

    [Fact]
    public void TypeWithoutANameGetsTheUnknownName()
    {
        var named = new SelectionProfileJointElementType(new FamilyFacadeId(Guid.NewGuid()));
        // Names exactly one type, "Tee", and uses "?" for any type not in the dictionary.
        var names = new JointElementTypeNames(ConstantDictionary.CreateBuilder(new Dictionary<SelectionProfileJointElementType, string> { [named] = "Tee" }).MoveToConstant(), "?");

        Assert.Equal(new[] { "Tee", "?" }, new[] { names.GetTypeName(named), names.GetTypeName(new SelectionProfileJointElementType(new FamilyFacadeId(Guid.NewGuid()))) });
    }
}
