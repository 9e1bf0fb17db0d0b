/*
 * Keeps the class translation rules in the order given and splits them by IFC class into two
 * lookups: classes with exactly one rule go into a dictionary, and classes with two or more rules
 * go into a set. The split happens once, in the constructor. Lookup tries the dictionary first and
 * then uses the set to choose the error text. Equality and hashing read only these two lookups.
 * The ordered list is only handed back to callers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.IfcMapping.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Extensions;

namespace Eldeza.IfcMapping;

public sealed class IfcMappingProfile : IIfcMappingProfile, IEquatable<IfcMappingProfile>
{
    /// <summary>
    /// Kept exactly as passed in; nothing here reads it except GetOrderedClassTranslationRules.
    /// </summary>
    private readonly ConstantList<IIfcMappingClassTranslationRule> _orderedClassTranslationRules;
    /// <summary>
    /// Holds only classes that have exactly one rule, so a hit is never ambiguous.
    /// </summary>
    private readonly ConstantDictionary<IfcObjectClass, IIfcMappingClassTranslationRule> _classTranslationRulesByIfcClass;
    /// <summary>
    /// Holds the classes that have two or more rules; none of them is also a key of the dictionary.
    /// </summary>
    private readonly ConstantSet<IfcObjectClass> _ifcClassWithMultipleTranslationRules;

    public IfcMappingProfile(ConstantList<IIfcMappingClassTranslationRule> classTranslationRules)
    {
        // A default (uninitialized) list struct is rejected; an empty list is allowed and gives an
        // empty profile.
        Guard.ThrowIf.Argument.IsStructNotInitialized(classTranslationRules.IsValid, nameof(classTranslationRules));

        _orderedClassTranslationRules = classTranslationRules;
        // The out parameters let a static helper fill both readonly fields during construction.
        GroupClassTranslationRules(classTranslationRules, out _classTranslationRulesByIfcClass, out _ifcClassWithMultipleTranslationRules);
    }

    public ConstantList<IIfcMappingClassTranslationRule> GetOrderedClassTranslationRules()
    {
        return _orderedClassTranslationRules;
    }

    /// <summary>
    /// A class with several rules gives the duplicate error; a class the profile does not describe
    /// gives an empty error.
    /// </summary>
    public bool TryGetClassTranslationRule(IfcObjectClass ifcObjectClass,
        [MaybeNullWhen(false)] out IIfcMappingClassTranslationRule classTranslationRule,
        [MaybeNullWhen(true)] out string error)
    {
        if (_classTranslationRulesByIfcClass.TryGetValue(ifcObjectClass, out classTranslationRule))
        {
            error = null;
            return true;
        }

        // Example: rules for classes A, A and B put A in the set, so looking up A gives the
        // duplicate message, and looking up C gives the empty string.
        error = _ifcClassWithMultipleTranslationRules.Contains(ifcObjectClass)
            ? Strings.HasIfcClassTranslationRuleDuplicate(ifcObjectClass.Name)
            : string.Empty;
        return false;
    }

    /// <summary>
    /// Equality uses the single-rule dictionary and the set of classes that have several rules. Two
    /// profiles that differ only in rule order, or in the rules of classes that have several rules,
    /// therefore compare equal.
    /// </summary>
    public bool Equals(IfcMappingProfile? other)
    {
        return other is not null
            && _classTranslationRulesByIfcClass.ContentEqual(other._classTranslationRulesByIfcClass)
            && _ifcClassWithMultipleTranslationRules.SetEquals(other._ifcClassWithMultipleTranslationRules);
    }

    public override bool Equals(object? obj)
    {
        return ReferenceEquals(this, obj) || (obj is IfcMappingProfile other && Equals(other));
    }

    /// <summary>
    /// Must stay consistent with Equals, so it hashes the same dictionary and set content and nothing else.
    /// </summary>
    public override int GetHashCode()
    {
        // Equal sets have equal counts, so hashing the set's Count keeps profiles that compare
        // equal on the same hash.
        return HashCode.Combine(_classTranslationRulesByIfcClass.GetContentHashCode(), _ifcClassWithMultipleTranslationRules.Count);
    }

    private static void GroupClassTranslationRules(ConstantList<IIfcMappingClassTranslationRule> classTranslationRules, out ConstantDictionary<IfcObjectClass, IIfcMappingClassTranslationRule> classTranslationRulesByIfcClass, out ConstantSet<IfcObjectClass> ifcClassWithMultipleTranslationRules)
    {
        var classTranslationRulesByIfcClassBuilder = ConstantDictionary.CreateBuilder<IfcObjectClass, IIfcMappingClassTranslationRule>();
        var ifcClassWithMultipleTranslationRulesBuilder = ConstantSet.CreateBuilder<IfcObjectClass>();

        // GroupBy matches classes with IfcObjectClass's default equality; for an empty list no
        // group is produced.
        foreach (var ifcClassGroup in classTranslationRules.AsReadOnly().GroupBy(rule => rule.IfcObjectClass))
        {
            // GroupBy never yields an empty group, so when TryGetSingle fails the class has two or
            // more rules.
            if (ifcClassGroup.TryGetSingle(out var rule))
                classTranslationRulesByIfcClassBuilder.Add(ifcClassGroup.Key, rule);
            else
                ifcClassWithMultipleTranslationRulesBuilder.Add(ifcClassGroup.Key);
        }

        classTranslationRulesByIfcClass = classTranslationRulesByIfcClassBuilder.MoveToConstant();
        ifcClassWithMultipleTranslationRules = ifcClassWithMultipleTranslationRulesBuilder.MoveToConstant();
    }
}
