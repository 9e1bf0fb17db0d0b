/*
 * Works out which class translation rules of a mapping profile apply to a product instance, and
 * whether any instance below a given one has such a rule. Rule lists and subtree flags are cached
 * per instance id for the life of this matcher, and the profile passed on a later call does not
 * change an answer already cached.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;
using Eldeza.ObjectWithEveryFamily.Filtering;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Extensions;
using Prisarix.StructLinq;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class InstanceClassTranslationRuleMatcher : IInstanceClassTranslationRuleMatcher
{
    private readonly IRemoteProductInstanceWithEveryFamilyConnectionAdapter _connectionAdapter;
    private readonly IConcurrentInstanceWithEveryFamilyFilter<PropertyFilterCondition, int> _instanceFilter;
    private readonly IProductTraverser _productTraverser;
    /// <summary>
    /// Filled lazily by GetMatchingRules and never cleared.
    /// </summary>
    private readonly Dictionary<ProductInstanceId, ConstantList<IIfcMappingClassTranslationRule>> _matchingRulesByInstance = new();
    /// <summary>
    /// True when the instance or something below it has a matched rule; set by the flow controller
    /// on a direct match and by the data builder from nested results.
    /// </summary>
    private readonly Dictionary<ProductInstanceId, bool> _subtreeHasMatchedRuleByInstance = new();

    public InstanceClassTranslationRuleMatcher(
        IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
        IConcurrentInstanceWithEveryFamilyFilter<PropertyFilterCondition, int> instanceFilter,
        IProductTraverser productTraverser)
    {
        Guard.ThrowIf.Argument.IsNull(connectionAdapter);
        Guard.ThrowIf.Argument.IsNull(instanceFilter);
        Guard.ThrowIf.Argument.IsNull(productTraverser);

        _connectionAdapter = connectionAdapter;
        _instanceFilter = instanceFilter;
        _productTraverser = productTraverser;
    }

    public ClassTranslationRulesMatchingInstance GetMatchingRules( IIfcMappingProfile mappingProfile,
        IReadOnlyProductInstance instance)
    {
        Guard.ThrowIf.Argument.IsNull(mappingProfile);
        Guard.ThrowIf.Argument.IsNull(instance);

        // FindMatchingRules runs only on the first request for an id, including requests made
        // during subtree walks.
        var matchedRules = _matchingRulesByInstance.GetOrAdd(instance.Id,
            () => FindMatchingRules(mappingProfile, instance));
        return new ClassTranslationRulesMatchingInstance(instance, matchedRules);
    }

    public bool HasMatchedDescendants(IIfcMappingProfile mappingProfile, IReadOnlyProductInstance instance)
    {
        Guard.ThrowIf.Argument.IsNull(mappingProfile);
        Guard.ThrowIf.Argument.IsNull(instance);

        // Only nested instances are examined, not the instance itself; no nested instances means
        // false, and Any stops at the first matching subtree.
        return instance.NestedInstances
            .Any(nestedInstance => HasMatchedRuleInSubtree(mappingProfile, nestedInstance));
    }

    private ConstantList<IIfcMappingClassTranslationRule> FindMatchingRules(
        IIfcMappingProfile mappingProfile,
        IReadOnlyProductInstance instance)
    {
        var instanceWithEveryFamily = RemoteProductInstanceWithEveryFamily.Create(_connectionAdapter, instance);
        var generatedId = instance.Id.DataObjectId.GeneratedId;
        var orderedRules = mappingProfile.GetOrderedClassTranslationRules();
        // Where keeps profile order, so matches come out in the order
        // GetOrderedClassTranslationRules gave; no match yields an empty list.
        return orderedRules
            .Where(rule => DoesInstanceMatchRule(instanceWithEveryFamily, generatedId, rule))
            .ToConstantList();
    }

    private bool DoesInstanceMatchRule(IInstanceWithEveryFamily instanceWithEveryFamily, uint? generatedId,
        IIfcMappingClassTranslationRule rule)
    {
        var filters = rule.GetFilters();
        // A rule with no filters matches every instance.
        if (filters.Count == 0)
        {
            return true;
        }

        return _instanceFilter.DoesMatchInstanceFilters(instanceWithEveryFamily, filters, generatedId);
    }

    private bool HasMatchedRuleInSubtree(IIfcMappingProfile mappingProfile, IReadOnlyProductInstance instance)
    {
        var isMatchedRuleFound = false;
        // The answer is read from isMatchedRuleFound, so the traversal's own return value is
        // discarded.
        _ = _productTraverser.PostorderTraversal<bool>(instance,
            traverseFlowController: (composition, builder) => {
                // After the first match every remaining node is skipped together with its subtree,
                // which ends the walk early.
                if (isMatchedRuleFound)
                {
                    return builder.SkipCurrentWithNestedNodes();
                }

                var currentInstance = (IReadOnlyProductInstance) composition;
                if (!_subtreeHasMatchedRuleByInstance.TryGetValue(currentInstance.Id, out var subtreeHasMatchedRule))
                {
                    // Without its own match a node needs its children's answers, so it is
                    // descended and its flag is left to the data builder.
                    if (GetMatchingRules(mappingProfile, currentInstance).Rules.Count == 0)
                    {
                        return builder.VisitNestedNodes();
                    }

                    subtreeHasMatchedRule = true;
                    _subtreeHasMatchedRuleByInstance.Add(currentInstance.Id, subtreeHasMatchedRule);
                }

                isMatchedRuleFound = subtreeHasMatchedRule;
                // A cached or direct answer is handed over as existing data, so this node's
                // children are not visited; a cached false just moves on to the next node.
                return builder.AlreadyExistedDataForCurrentNode(subtreeHasMatchedRule);
            },
            dataBuilder: (subtreeInstance, nestedInstancesData) => {
                // Only nodes without their own match get here, so the subtree is true exactly when
                // some nested result is true.
                var subtreeHasMatchedRule = nestedInstancesData.Contains(true);
                _subtreeHasMatchedRuleByInstance.Add(subtreeInstance.Id, subtreeHasMatchedRule);
                return subtreeHasMatchedRule;
            });

        return isMatchedRuleFound;
    }
}
