/*
 * Builds multi-line, readable messages for two kinds of class translation rule conflicts: products
 * whose instances match different rules, and instances that match more than one rule. Each message
 * starts with a fixed resource title, followed by blocks from CreateBlock, where a header line is
 * followed by its nested lines indented by four spaces. All lines are flattened into one sequence
 * and joined with the platform newline. The order is fixed: products by name, rules by their
 * position in the mapping profile, rule sets by their joined display names, and instance names by
 * natural sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Import.CommandHandlers.Resources;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using NaturalSort.Extension;

namespace Eldeza.Import.CommandHandlers;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class InstanceClassTranslationRuleMessageCreator : IInstanceClassTranslationRuleMessageCreator
{
    private const string NestedLineIndent = "    ";

    /// <summary>
    /// Natural sort puts "Wall 2" before "Wall 10", which a plain ordinal comparison would reverse.
    /// </summary>
    private static readonly NaturalSortComparer InstanceNameComparer
        = new NaturalSortComparer(StringComparison.Ordinal);

    public string CreateProductsWithInstancesMatchingDifferentRulesMessage(
        ConstantList<ProductWithInstancesMatchingDifferentRules> productsWithInstancesMatchingDifferentRules,
        IIfcMappingProfile mappingProfile)
    {
        // Throws for a default-initialized ConstantList, which is detected through IsValid.
        Guard.ThrowIf.Argument.IsStructNotInitialized(
            productsWithInstancesMatchingDifferentRules.IsValid,
            nameof(productsWithInstancesMatchingDifferentRules));
        Guard.ThrowIf.Argument.IsNull(mappingProfile);

        // Materialized as a list so FindIndex can rank the rule groups of every product.
        List<IIfcMappingClassTranslationRule> orderedProfileRules
            = mappingProfile.GetOrderedClassTranslationRules()
                            .ToList();

        // Products are sorted ordinally by name. Each product adds its header and its nested rule
        // blocks, and the message title is prepended in front of everything.
        IEnumerable<string> lines = productsWithInstancesMatchingDifferentRules.AsEnumerable()
                                                                               .OrderBy(productWithInstances => productWithInstances.Product.GetProductName(), StringComparer.Ordinal)
                                                                               .SelectMany(
                                                                                   productWithInstances => CreateProductBlock(
                                                                                       productWithInstances,
                                                                                       orderedProfileRules))
                                                                               .Prepend(
                                                                                   Strings
                                                                                      .InstancesHaveDifferentClassTranslationRules);

        return JoinLines(lines);
    }

    public string CreateInstancesMatchingMultipleRulesMessage(
        ConstantList<InstancesMatchingMultipleRules> instancesMatchingMultipleRules)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(
            instancesMatchingMultipleRules.IsValid,
            nameof(instancesMatchingMultipleRules));

        // Groups are ordered ordinally by their comma-joined rule display names, for example "'A'
        // (IfcWall), 'B' (IfcSlab)".
        IEnumerable<string> lines
            = instancesMatchingMultipleRules.AsEnumerable()
                                            .OrderBy(
                                                instancesMatchingRules => JoinRuleDisplayNames(instancesMatchingRules.Rules),
                                                StringComparer.Ordinal)
                                            .SelectMany(CreateMatchingRulesAndInstancesBlocks)
                                            .Prepend(Strings.InstancesMatchMultipleClassTranslationRules);

        return JoinLines(lines);
    }

    private static IEnumerable<string> CreateProductBlock(
        ProductWithInstancesMatchingDifferentRules productWithInstances,
        List<IIfcMappingClassTranslationRule> orderedProfileRules)
    {
        // Rule groups follow their order in the profile, with the group that has no rule placed
        // last.
        IEnumerable<string> nestedLines
            = productWithInstances.InstancesMatchingRules.AsEnumerable()
                                  .OrderBy(
                                      ruleInstances => GetPositionInProfile(
                                          ruleInstances.Rule,
                                          orderedProfileRules))
                                  .SelectMany(CreateAppliedRuleBlock);

        return CreateBlock(Strings.ProductBlockHeader(productWithInstances.Product.GetProductName()), nestedLines);
    }

    private static IEnumerable<string> CreateAppliedRuleBlock(ProductInstancesMatchingClassTranslationRule ruleInstances)
    {
        // A null rule groups the instances that have no rule, and they get their own header.
        return CreateBlock(
            ruleInstances.Rule is null
                ? Strings.NoAppliedClassTranslationRuleBlockHeader
                : Strings.AppliedClassTranslationRuleBlockHeader(GetRuleDisplayName(ruleInstances.Rule)),
            GetOrderedInstanceNames(ruleInstances.Instances));
    }

    private static int GetPositionInProfile(IIfcMappingClassTranslationRule? rule,
        List<IIfcMappingClassTranslationRule> orderedProfileRules)
    {
        if (rule is not null)
        {
            // Rules are found by reference, not by value. A rule missing from the profile gets -1
            // and sorts before every profile rule.
            return orderedProfileRules.FindIndex(profileRule => ReferenceEquals(profileRule, rule));
        }

        // A null rule is ranked after every profile rule, because Count is one past the last valid
        // index.
        return orderedProfileRules.Count;
    }

    private static IEnumerable<string> CreateMatchingRulesAndInstancesBlocks(
        InstancesMatchingMultipleRules instancesMatchingRules)
    {
        // Rule names keep the list's own order, while instance names are sorted.
        IEnumerable<string> rulesBlockLines = CreateBlock(
            Strings.MatchingClassTranslationRulesBlockHeader,
            instancesMatchingRules.Rules.ToArray(GetRuleDisplayName));
        IEnumerable<string> instancesBlockLines = CreateBlock(
            Strings.InstancesBlockHeader,
            GetOrderedInstanceNames(instancesMatchingRules.Instances));

        return rulesBlockLines.Concat(instancesBlockLines);
    }

    private static IEnumerable<string> CreateBlock(string header, IEnumerable<string> nestedLines)
    {
        // Indentation stacks when blocks are nested. Instance names under a rule under a product
        // are prefixed twice, giving eight spaces.
        return nestedLines.Select(nestedLine => $"{NestedLineIndent}{nestedLine}")
                          .Prepend(header);
    }

    private static string JoinRuleDisplayNames(ConstantList<IIfcMappingClassTranslationRule> rules)
    {
        return string.Join(", ", rules.ToArray(GetRuleDisplayName));
    }

    /// <summary>
    /// Example: a rule named Walls for class IfcWall is shown as 'Walls' (IfcWall).
    /// </summary>
    private static string GetRuleDisplayName(IIfcMappingClassTranslationRule rule)
        => $"'{rule.Name}' ({rule.IfcObjectClass.Name})";

    private static IEnumerable<string> GetOrderedInstanceNames(ConstantList<IReadOnlyProductInstance> instances)
    {
        return instances.AsEnumerable()
                        .Select(GetInstanceName)
                        .OrderBy(instanceName => instanceName, InstanceNameComparer);
    }

    private static string GetInstanceName(IReadOnlyProductInstance instance)
        => instance.Id.GetProductInstanceNameWithSequenceNumber(instance.GetProductInstanceName());

    private static string JoinLines(IEnumerable<string> lines)
    {
        // Lines are joined rather than terminated, so the message has no trailing newline.
        return string.Join(Environment.NewLine, lines);
    }
}
