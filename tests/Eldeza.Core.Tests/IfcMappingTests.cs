/*
 * Checks how the IFC mapping profile looks up class translation rules and how it compares for
 * equality. Every rule comes from the Rule helper, which wraps fresh GUIDs, so no two rules share
 * an id. A lookup returns true with the rule when the class has exactly one rule. It returns false
 * with a message naming the class in quotes when the class has several, and false with an empty
 * message when it has none.
 */
using System;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.IfcMapping: an IFC class is translated by the profile's one rule for it; two rules for one class are an error.
/// </summary>
public sealed class IfcMappingTests
{
    [Fact]
    public void A_class_with_one_rule_is_found_and_a_class_with_two_rules_reports_the_duplicate()
    {
        // IfcWall gets two rules (serials 1 and 3) and IfcDuctSegment gets one (serial 2), so the
        // profile holds one unique class and one duplicated class.
        var profile = new IfcMappingProfile(ConstantList.Create(Rule("IfcWall", 1), Rule("IfcDuctSegment", 2), Rule("IfcWall", 3)));

        Assert.True(profile.TryGetClassTranslationRule(new IfcObjectClass("IfcDuctSegment"), out var rule, out _));
        Assert.Equal(2, rule!.SerialNumber);
        Assert.False(profile.TryGetClassTranslationRule(new IfcObjectClass("IfcWall"), out _, out var duplicate));
        Assert.Contains("\"IfcWall\"", duplicate);
        // IfcSlab has no rule at all, so the lookup fails as in the duplicate case but leaves an
        // empty message, which is how the two failures are told apart.
        Assert.False(profile.TryGetClassTranslationRule(new IfcObjectClass("IfcSlab"), out _, out var undescribed));
        Assert.Empty(undescribed);
    }

    [Fact]
    public void A_profile_that_adds_two_rules_for_a_new_class_is_not_equal_to_the_profile_without_them()
    {
        var wall = Rule("IfcWall", 1);

        // Both profiles share the same IfcWall rule instance and differ only by the two extra
        // IfcSlab rules, so equality has to look at the whole rule list.
        Assert.NotEqual(new IfcMappingProfile(ConstantList.Create(wall)),
            new IfcMappingProfile(ConstantList.Create(wall, Rule("IfcSlab", 2), Rule("IfcSlab", 3))));
    }

    /// <summary>
    /// Builds a rule whose source class and instance-rule class both use the given name, with no
    /// property export or import rules and no instance filters; the new GUIDs make each call a
    /// distinct rule.
    /// </summary>
    private static IIfcMappingClassTranslationRule Rule(string ifcClass, int serialNumber) =>
        new IfcMappingClassTranslationRule(new IfcMappingClassTranslationRuleId(new FamilyId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())))), ifcClass,
            new IfcObjectClass(ifcClass),
            new IfcMappingInstanceTranslationRule(null, new IfcObjectClass(ifcClass),
                ConstantDictionary<FamilyFieldId, IIfcMappingPropertyExportTranslationRule>.Empty,
                ConstantList<IIfcMappingPropertyImportTranslationRule>.Empty),
            ConstantList<IIfcMappingInstanceFilter>.Empty, serialNumber);
}
