/*
 * Turns a DWG view template tree into a ViewDesignTemplate value, level by level: layout matchers,
 * instance filters, family filters, then property filters. An instance filter nested under a
 * property filter is handled without recursion. A pre-order walk pushes each property filter that
 * has a child filter onto a stack. Popping builds the inner filters first, and a dictionary keyed
 * by property filter hands each built filter to its owner when the outer level is assembled. The
 * class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DwgViewTemplateFromTreeExtractor:IDwgViewTemplateFromTreeExtractor
{
    public ViewDesignTemplate Extract(DwgViewTemplateRootTreeItem root)
    {
        Guard.ThrowIf.Argument.IsNull(root);

        var matchers = ExtractMatchers(root);

        return new ViewDesignTemplate(root.Id, root.TemplateName, matchers);
    }

    private static ConstantList<DwgViewTemplateGraphicalLayoutMatcher> ExtractMatchers(
        DwgViewTemplateRootTreeItem root)
    {
        return root.Items.ToConstantList(layoutTreeItem =>
            new DwgViewTemplateGraphicalLayoutMatcher(
                layoutTreeItem.Id,
                layoutTreeItem.GraphicalLayoutId,
                layoutTreeItem.GraphicalLayoutInstanceName,
                layoutTreeItem.GraphicalLayoutKind,
                layoutTreeItem.Items.ToConstantList(ExtractInstanceFilter)));
    }

    private static DwgViewTemplateInstanceFilter ExtractInstanceFilter(InstanceFilterTreeItem filterItem)
    {
        //добираем все из вложенных фильтров без рекурсивных вызовов 
        var nestedFiltersToProcess = new Stack<(PropertyFilterTreeItem propertyFilter, InstanceFilterTreeItem childFilter)>();

        // Pre-order visits a property filter before those inside its child filter, so outer pairs
        // sit lower on the stack.
        filterItem.TraverseInnerTreeItemsPreOrdering<PropertyFilterTreeItem>(item=>
        {
            if (item.TryGetChildFilter(out var childFilter))
            {
                nestedFiltersToProcess.Push((item, childFilter));
            }
        });

        //дальше движемся от самого последнего вложенного фильтра к первому
        //вторая стадия разбора - заполнение списков вложенных фильтров, если таковые имеются
        var nestedFiltersByParent = new Dictionary<PropertyFilterTreeItem, DwgViewTemplateInstanceFilter>(nestedFiltersToProcess.Count);
        // Example: P1 owns F1, whose P2 owns F2; pushes go (P1,F1) then (P2,F2). F2 is built and
        // stored under P2 first, then F1 is built with P2 already resolved, and finally the top
        // filter finds F1 under P1.
        while(nestedFiltersToProcess.TryPop(out var current))
        {
            var processedNested = ExtractInstanceFilter(current.childFilter, nestedFiltersByParent);
            nestedFiltersByParent.Add(current.propertyFilter, processedNested);
        }

        //финальная стадия - сбор основного фильтра
        return ExtractInstanceFilter(filterItem, nestedFiltersByParent);
    }

    /// <summary>
    /// Builds one level only; nested filters must already be in the dictionary, since nothing here
    /// calls back into the stack-based overload.
    /// </summary>
    private static DwgViewTemplateInstanceFilter ExtractInstanceFilter(InstanceFilterTreeItem filterItem, Dictionary<PropertyFilterTreeItem, DwgViewTemplateInstanceFilter> nestedFiltersByParent)
    {
        //собственно сборка
        return new DwgViewTemplateInstanceFilter(filterItem.GetTypedId(), filterItem.FilterName,
                ExtractFamilyFilters(filterItem, nestedFiltersByParent));
    }

    private static ConstantList<DwgViewTemplateFamilyFilter> ExtractFamilyFilters(InstanceFilterTreeItem item,
        Dictionary<PropertyFilterTreeItem, DwgViewTemplateInstanceFilter> nestedFiltersByParent)
    {
        return item.TypedChildren.ToConstantList(familyFilterTreeItem => 
            new DwgViewTemplateFamilyFilter(
                familyFilterTreeItem.GetTypedId(),
                familyFilterTreeItem.FacadeData.FacadeId,
                familyFilterTreeItem.Condition,
                new FamilyLocationInHierarchy(familyFilterTreeItem.FamilyLocation, familyFilterTreeItem.FamilyLocationLevel),
                familyFilterTreeItem.AbsenceFamilyLocation,
                ExtractPropertyFilters(familyFilterTreeItem, nestedFiltersByParent))
        );
    }

    /// <summary>
    /// Property filters are collected into a ConstantSet, while the other levels use ConstantList.
    /// </summary>
    private static ConstantSet<DwgViewTemplatePropertyFilter> ExtractPropertyFilters(FamilyFilterTreeItemBase item, Dictionary<PropertyFilterTreeItem, DwgViewTemplateInstanceFilter> nestedFiltersByParent)
    {
        return item.TypedChildren.ToConstantSet(propertyFilter => ToPropertyFilter(propertyFilter, nestedFiltersByParent));
    }

    private static DwgViewTemplatePropertyFilter ToPropertyFilter(PropertyFilterTreeItem propertyFilterTreeItem, Dictionary<PropertyFilterTreeItem, DwgViewTemplateInstanceFilter> nestedFiltersByParent)
    {
        // A property filter with no entry in the dictionary gets None, so it carries no nested
        // instance filter.
        var newNested = nestedFiltersByParent.TryGetValue(propertyFilterTreeItem, out var processed)
            ? processed
            : Optional<DwgViewTemplateInstanceFilter>.None;

        // Id, field, format string and conditions all come from the expression held by the tree
        // item.
        var expression = propertyFilterTreeItem.PropertyFilterData.Expression;
        return new DwgViewTemplatePropertyFilter(expression.Id,
            expression.FieldId, expression.FormatString, expression.Conditions,
            newNested);
    }
}
