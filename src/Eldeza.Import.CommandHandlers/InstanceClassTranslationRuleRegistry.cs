/*
 * Records, for each imported instance, the class translation rules that matched it, and later
 * derives two conflict reports from those records. One report groups the records by product and
 * keeps products whose instances fall into more than one group by first matching rule. The other
 * keeps instances that matched several rules and groups them by their list of matching rules.
 * Records are only ever appended, so each report covers every Add made before it.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers;

internal sealed class InstanceClassTranslationRuleRegistry
{
    /// <summary>
    /// Rules are compared by reference, so two distinct rule objects with equal contents form
    /// separate groups.
    /// </summary>
    private static readonly IEqualityComparer<IIfcMappingClassTranslationRule> RuleReferenceComparer
        = ReferenceEqualityComparer.Instance;

    private static readonly ClassTranslationRuleListEqualityComparer MatchingRulesComparer = new();

    private readonly List<ClassTranslationRulesMatchingInstance> _rulesMatchingInstances = new();

    public void Add(ClassTranslationRulesMatchingInstance rulesMatchingInstance)
    {
        Guard.ThrowIf.Argument.IsNull(rulesMatchingInstance);

        _rulesMatchingInstances.Add(rulesMatchingInstance);
    }

    public ConstantList<ProductWithInstancesMatchingDifferentRules> GetProductsWithInstancesMatchingDifferentRules()
    {
        ConstantList<ProductWithInstancesMatchingDifferentRules>.Builder builder
            = ConstantList.CreateBuilder<ProductWithInstancesMatchingDifferentRules>();

        foreach (IReadOnlyList<ClassTranslationRulesMatchingInstance> productRulesMatchingInstances in GroupByProduct(_rulesMatchingInstances))
        {
            ConstantList<ProductInstancesMatchingClassTranslationRule> instancesMatchingRules
                = GroupInstancesByAppliedRule(productRulesMatchingInstances);

            // A single group means every instance of the product has the same first rule, or none,
            // so only products with two or more groups are reported. Example: three instances, two
            // with first rule A and one with no match, form two groups and the product is
            // reported.
            if (instancesMatchingRules.Count > 1)
            {
                builder.Add(
                    new ProductWithInstancesMatchingDifferentRules(
                        productRulesMatchingInstances[0].Instance.Product,
                        instancesMatchingRules));
            }
        }

        return builder.MoveToConstant();
    }

    public ConstantList<InstancesMatchingMultipleRules> GetInstancesMatchingMultipleRules()
    {
        // Instances matched by one rule or by none are skipped, and the rest are grouped by their
        // full list of rules.
        return _rulesMatchingInstances.Where(rulesMatchingInstance => rulesMatchingInstance.Rules.Count > 1)
                                      .GroupBy(
                                          rulesMatchingInstance => rulesMatchingInstance.Rules,
                                          rulesMatchingInstance => rulesMatchingInstance.Instance,
                                          MatchingRulesComparer)
                                      .Select(
                                          rulesInstances => new InstancesMatchingMultipleRules(
                                              rulesInstances.Key,
                                              rulesInstances.ToConstantList()))
                                      .ToConstantList();
    }

    private static IEnumerable<IReadOnlyList<ClassTranslationRulesMatchingInstance>> GroupByProduct(
        IEnumerable<ClassTranslationRulesMatchingInstance> rulesMatchingInstances)
    {
        // Each group is materialized as a list so it can be indexed at [0].
        return rulesMatchingInstances.GroupBy(
                                         rulesMatchingInstance => rulesMatchingInstance.Instance.Product.Id,
                                         (_, productRulesMatchingInstances) =>
                                             productRulesMatchingInstances.ToList());
    }

    private static ConstantList<ProductInstancesMatchingClassTranslationRule> GroupInstancesByAppliedRule(
        IReadOnlyList<ClassTranslationRulesMatchingInstance> productRulesMatchingInstances)
    {
        return productRulesMatchingInstances
              .GroupBy(
                  rulesMatchingInstance => rulesMatchingInstance.Rules.FirstOrDefault(),
                  rulesMatchingInstance => rulesMatchingInstance.Instance,
                  RuleReferenceComparer)
              .Select(
                  ruleInstances => new ProductInstancesMatchingClassTranslationRule(
                      ruleInstances.Key,
                      ruleInstances.ToConstantList()))
              .ToConstantList();
    }
}
