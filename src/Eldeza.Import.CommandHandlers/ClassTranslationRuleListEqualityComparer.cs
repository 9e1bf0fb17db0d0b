/*
 * Compares lists of class translation rules by the identity of each rule, in order. Two lists are
 * equal only when they hold the same rule instances in the same sequence.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Eldeza.IfcMapping;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Import.CommandHandlers;

internal sealed class ClassTranslationRuleListEqualityComparer : IEqualityComparer<ConstantList<IIfcMappingClassTranslationRule>>
{
    private static readonly IEqualityComparer<IIfcMappingClassTranslationRule> RuleReferenceComparer = ReferenceEqualityComparer.Instance;

    public bool Equals(ConstantList<IIfcMappingClassTranslationRule> left, ConstantList<IIfcMappingClassTranslationRule> right)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(left.IsValid, nameof(left));
        Guard.ThrowIf.Argument.IsStructNotInitialized(right.IsValid, nameof(right));
        // SequenceEqual also requires equal length, and order matters: [a, b] and [b, a] differ
        // even though they hold the same instances.
        return left.SequenceEqual(right, RuleReferenceComparer);
    }

    public int GetHashCode(ConstantList<IIfcMappingClassTranslationRule> rules)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(rules.IsValid, nameof(rules));

        // The hash folds in each rule's reference-based hash in list order, so lists that are
        // equal under Equals always get the same hash.
        var builder = new HashCode();
        foreach(var rule in rules)
            builder.Add(rule, RuleReferenceComparer);

        return builder.ToHashCode();
    }
}
