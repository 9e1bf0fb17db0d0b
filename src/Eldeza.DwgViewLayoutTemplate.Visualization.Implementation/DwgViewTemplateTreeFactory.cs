/*
 * Builds the view-template tree shown for a ViewDesignTemplate: a root item, one graphical layout
 * item per ordered matcher, instance filter items beneath those, family filter items under each
 * instance filter, and property filter items under each family filter. Every item is created
 * through the injected items factory, which receives the parent of each new child. The obligatory
 * and forbidden facades for a layout kind are merged with the stored family filters. A property
 * filter that filters by a referenced object recurses into a nested instance filter subtree.
 * CreateNewFamilyFilterSubtree builds a single family filter that has no stored counterpart.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.FamiliesExplorer.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DwgViewTemplateTreeFactory : IDwgViewTemplateTreeFactory
{
    /// <summary>
    /// Creates every tree item; each creation call receives the parent item the new item belongs
    /// under.
    /// </summary>
    private readonly IConcurrentDwgViewTemplateItemsFactory _itemsFactory;
    /// <summary>
    /// Supplies, per layout kind, the facade ids that must or must not appear as family filters.
    /// </summary>
    private readonly IConcurrentGraphicalLayoutConstraintsProvider _constraintsProvider;
    /// <summary>
    /// Queried afresh for every family filter; a facade missing from its data causes that filter to
    /// be skipped, with no tree item.
    /// </summary>
    private readonly IConcurrentActualFamilyFacadesDataProvider _actualFamilyFacadesDataProvider;
    /// <summary>
    /// Chooses which facade properties become property filter items and in what order.
    /// </summary>
    private readonly IVisibleOrReferencePropertiesOrderer _visiblePropertiesOrderer;

    public DwgViewTemplateTreeFactory(IConcurrentDwgViewTemplateItemsFactory itemsFactory, IConcurrentGraphicalLayoutConstraintsProvider constraintsProvider, IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider, IVisibleOrReferencePropertiesOrderer visiblePropertiesOrderer)
    {
        // All four dependencies are required, and a null one is rejected before any field is set.
        Guard.ThrowIf.Argument.IsNull(visiblePropertiesOrderer);
        Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesDataProvider);
        Guard.ThrowIf.Argument.IsNull(itemsFactory);
        Guard.ThrowIf.Argument.IsNull(constraintsProvider);
        _itemsFactory = itemsFactory;
        _constraintsProvider = constraintsProvider;
        _actualFamilyFacadesDataProvider = actualFamilyFacadesDataProvider;
        _visiblePropertiesOrderer = visiblePropertiesOrderer;
    }

    public DwgViewTemplateRootTreeItem CreateRootItemSubtree(ViewDesignTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template);

        // The root is created first so that every layout item below can be created as its child.
        DwgViewTemplateRootTreeItem rootItem = _itemsFactory.CreateRootItem(template.TemplateId, template.TemplateName);

        // Matchers and their instance filters are walked in their stored order, so the tree keeps
        // that order.
        foreach (DwgViewTemplateGraphicalLayoutMatcher dwgViewTemplateGraphicalLayoutMatcher in template.OrderedMatchers)
        {
            GraphicalLayoutInstanceTreeItem graphicalLayoutInstanceItem = _itemsFactory.CreateGraphicalLayoutItem(rootItem, dwgViewTemplateGraphicalLayoutMatcher.GraphicalLayoutInstanceName, dwgViewTemplateGraphicalLayoutMatcher.GraphicalLayoutKind, dwgViewTemplateGraphicalLayoutMatcher.Id, dwgViewTemplateGraphicalLayoutMatcher.GraphicalLayoutInstanceId);

            // The layout kind is passed down because the obligatory and forbidden facades depend
            // on it.
            foreach (DwgViewTemplateInstanceFilter instanceFilter in dwgViewTemplateGraphicalLayoutMatcher.OrderedInstanceFilters)
                CreateInstanceFilterSubtree(instanceFilter, graphicalLayoutInstanceItem, dwgViewTemplateGraphicalLayoutMatcher.GraphicalLayoutKind);
        }

        return rootItem;
    }

    /// <summary>
    /// Top-level instance filter under a layout item; unlike the overload below, it applies the
    /// layout kind's obligatory and forbidden facades.
    /// </summary>
    private void CreateInstanceFilterSubtree(DwgViewTemplateInstanceFilter instanceFilter, GraphicalLayoutInstanceTreeItem graphicalLayoutItem, GraphicalLayoutKind graphicalLayoutKind)
    {
        InstanceFilterTreeItem instanceFilterItem = _itemsFactory.CreateInstanceFilterItem(graphicalLayoutItem, instanceFilter.Id, instanceFilter.Name);

        FillInstanceFilterSubtree(instanceFilterItem, instanceFilter, graphicalLayoutKind);
    }

    /// <summary>
    /// Nested instance filter under a property filter that filters by a referenced object; no
    /// layout constraints apply here, so every family filter is built as NotRequired.
    /// </summary>
    private void CreateInstanceFilterSubtree(DwgViewTemplateInstanceFilter instanceFilter, PropertyFilterTreeItem propertyTreeItem)
    {
        InstanceFilterTreeItem instanceFilterItem = _itemsFactory.CreateInstanceFilterItem(propertyTreeItem, instanceFilter.Id, instanceFilter.Name);

        foreach (DwgViewTemplateFamilyFilter familyFilter in instanceFilter.OrderedFamilyFilters)
            CreateAndFillExistingFamilyFilter(instanceFilterItem, familyFilter, FilterRequirement.NotRequired);
    }

    private void FillInstanceFilterSubtree(InstanceFilterTreeItem instanceFilterItem, DwgViewTemplateInstanceFilter instanceFilter, GraphicalLayoutKind graphicalLayoutKind)
    {
        // Copied into mutable sets because each stored filter removes its facade id; whatever is
        // left afterwards is a constraint that no stored filter covers.
        var obligatoryFacadeIds = new HashSet<FamilyFacadeId>(_constraintsProvider.GetObligatoryFacades(graphicalLayoutKind).AsReadOnly());
        var forbiddenFacadeIds = new HashSet<FamilyFacadeId>(_constraintsProvider.GetForbiddenFacades(graphicalLayoutKind).AsReadOnly());

        foreach (DwgViewTemplateFamilyFilter dwgViewTemplateFamilyFilter in instanceFilter.OrderedFamilyFilters)
        {
            // Remove returns true only the first time an id is taken, so if two stored filters
            // share a facade, only the first gets the obligatory or forbidden requirement and
            // later ones are NotRequired.
            bool isObligatory = obligatoryFacadeIds.Remove(dwgViewTemplateFamilyFilter.FacadeId);
            bool isForbidden = forbiddenFacadeIds.Remove(dwgViewTemplateFamilyFilter.FacadeId);
            // Example: obligatory {A, B}, forbidden empty, and stored filters for A then C give A
            // as obligatory and C as not required, leaving B for the loop below.
            FilterRequirement filterRequirement = FilterRequirementUtils.GetFilterRequirementOrThrow(isObligatory, isForbidden);

            CreateAndFillExistingFamilyFilter(instanceFilterItem, dwgViewTemplateFamilyFilter, filterRequirement);
        }

        // Uncovered constraints are appended after all stored filters, obligatory ones before
        // forbidden ones; a HashSet gives no defined order among them.
        foreach (FamilyFacadeId obligatoryFacadeId in obligatoryFacadeIds)
            CreateAndFillNewObligatoryFamilyFilter(instanceFilterItem, obligatoryFacadeId);

        foreach (FamilyFacadeId forbiddenFacadeId in forbiddenFacadeIds)
            CreateAndFillNewForbiddenFamilyFilter(instanceFilterItem, forbiddenFacadeId);
    }

    private void CreateAndFillExistingFamilyFilter(InstanceFilterTreeItem instanceFilterItem, DwgViewTemplateFamilyFilter familyFilter, FilterRequirement filterRequirement)
    {
        // A filter whose facade is not in the actual data is left out of the tree, together with
        // its properties and nested filters.
        if (!_actualFamilyFacadesDataProvider.GetActualFamilyFacadesData().TryGetFacadeData(familyFilter.FacadeId, out IFamilyFacadeData? facadeData))
            return;

        FamilyFilterTreeItemBase familyFilterItem = CreateFamilyFilterTreeItem(instanceFilterItem, familyFilter, facadeData, filterRequirement);

        // Forbidden family filters get no property children.
        if (filterRequirement == FilterRequirement.Forbidden)
            return;

        // Stored property filters are keyed by field id so that each visible property can find its
        // own filter.
        ConstantDictionary<DataValueFieldId, DwgViewTemplatePropertyFilter> propertyFilters = familyFilter.DwgViewTemplatePropertyFilters.ToConstantDictionary(filter => filter.FieldId);

        // The tree follows the visible property order, not the stored filter order; a stored
        // filter whose field is not selected here gets no item.
        foreach (IPropertyData propertyData in _visiblePropertiesOrderer.SelectAndOrder(facadeData))
        {
            if (!propertyFilters.TryGetValue(propertyData.Id, out DwgViewTemplatePropertyFilter? filter))
            {
                // Visible properties without a stored filter still get an item, with a null
                // filter.
                _itemsFactory.CreatePropertyFilterItem(familyFilterItem, propertyData, null);
                continue;
            }

            PropertyFilterTreeItem propertyFilterItem = _itemsFactory.CreatePropertyFilterItem(familyFilterItem, propertyData, filter);

            // The nested instance filter is built under this property item and may itself hold
            // further referenced-object filters, so the recursion depth follows the stored data.
            if (filter.FilterByReferencedObject.HasValue)
                CreateInstanceFilterSubtree(filter.FilterByReferencedObject.Value, propertyFilterItem);
        }
    }

    /// <summary>
    /// familyFilter is null when called from CreateNewFamilyFilterSubtree.
    /// </summary>
    private FamilyFilterTreeItemBase CreateFamilyFilterTreeItem(InstanceFilterTreeItem parent, DwgViewTemplateFamilyFilter familyFilter, IFamilyFacadeData facadeData, FilterRequirement filterRequirement)
    {
        // With no stored filter, defaults are used: the default condition, Self as location, the
        // default absence location and a null id.
        FilterByFamilyCondition condition = familyFilter?.Condition ?? default;

        return filterRequirement switch
        {
            FilterRequirement.NotRequired => _itemsFactory.CreateFamilyFilterItem(parent, facadeData, condition, familyFilter?.FamilyLocation ?? FamilyLocationInHierarchy.Self, familyFilter?.AbsenceFamilyLocation ?? default, familyFilter?.Id),
            FilterRequirement.Obligatory  => _itemsFactory.CreateObligatoryFamilyFilterItem(parent, facadeData, familyFilter?.Id),
            FilterRequirement.Forbidden   => _itemsFactory.CreateForbiddenFamilyFilterItem(parent, facadeData, familyFilter?.Id),
            _ => throw new ArgumentOutOfRangeException(nameof(filterRequirement))
        };
    }

    /// <summary>
    /// New obligatory filters list the visible ordered facade properties, the same as stored
    /// filters use.
    /// </summary>
    private void CreateAndFillNewObligatoryFamilyFilter(InstanceFilterTreeItem instanceFilterItem, FamilyFacadeId facadeId)
    {
        // As with stored filters, a facade absent from the actual data yields no item.
        if (!_actualFamilyFacadesDataProvider.GetActualFamilyFacadesData().TryGetFacadeData(facadeId, out IFamilyFacadeData? facadeData))
            return;

        ObligatoryFamilyFilterTreeItem familyFilterItem = _itemsFactory.CreateObligatoryFamilyFilterItem(instanceFilterItem, facadeData);

        foreach (IPropertyData propertyData in _visiblePropertiesOrderer.SelectAndOrder(facadeData))
            _itemsFactory.CreatePropertyFilterItem(familyFilterItem, propertyData, null);
    }

    /// <summary>
    /// New forbidden filters get no property children, matching stored forbidden ones.
    /// </summary>
    private void CreateAndFillNewForbiddenFamilyFilter(InstanceFilterTreeItem instanceFilterItem, FamilyFacadeId facadeId)
    {
        if (!_actualFamilyFacadesDataProvider.GetActualFamilyFacadesData().TryGetFacadeData(facadeId, out IFamilyFacadeData? facadeData))
            return;

        _itemsFactory.CreateForbiddenFamilyFilterItem(instanceFilterItem, facadeData);
    }

    /// <summary>
    /// The facade data is passed in directly, so unlike the paths above no lookup in the actual
    /// facades data happens; the item has no stored id, and its visible properties start with null
    /// filters.
    /// </summary>
    public FamilyFilterTreeItemBase CreateNewFamilyFilterSubtree(InstanceFilterTreeItem parent, IFamilyFacadeData facadeData, FilterRequirement filterRequirement = FilterRequirement.NotRequired)
    {
        Guard.ThrowIf.Argument.IsNull(facadeData);
        Guard.ThrowIf.Argument.IsNull(parent);

        FamilyFilterTreeItemBase familyFilterItem = CreateFamilyFilterTreeItem(parent, null, facadeData, filterRequirement);

        // Forbidden filters are returned without property children.
        if (filterRequirement == FilterRequirement.Forbidden)
            return familyFilterItem;

        foreach (IPropertyData propertyData in _visiblePropertiesOrderer.SelectAndOrder(facadeData))
            _itemsFactory.CreatePropertyFilterItem(familyFilterItem, propertyData, null);

        return familyFilterItem;
    }
}
