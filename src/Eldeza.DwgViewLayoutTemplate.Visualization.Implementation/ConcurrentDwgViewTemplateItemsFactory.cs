/*
 * Builds the editing tree of a DWG view template node by node and links each new node into its
 * parent. The root comes from CreateRootItem with no parent. Layout items hang under the root, and
 * instance filters under a layout item or a property filter. The three kinds of family filter hang
 * under an instance filter, and property filters under a family filter. Every family filter and
 * property filter node made here receives the same validator or expression converter held by this
 * factory.
 */
using Eldeza.CommonValueObjects.Editors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgViewTemplateItemsFactory:IConcurrentDwgViewTemplateItemsFactory
{
    /// <summary>
    /// Given to each PropertyFilterTreeItem created by CreatePropertyFilterItem.
    /// </summary>
    private readonly IPropertyFilterExpressionConverter<DwgViewTemplatePropertyFilter> _filterExpressionConverter ;
    /// <summary>
    /// Given to every family filter node, whether plain, obligatory or forbidden.
    /// </summary>
    private readonly IConcurrentTemplateConfigurationTreeItemValidator _validator;

    public ConcurrentDwgViewTemplateItemsFactory(IPropertyFilterExpressionConverter<DwgViewTemplatePropertyFilter>
        filterExpressionConverter, IConcurrentTemplateConfigurationTreeItemValidator validator)
    {
        // Both checks run before any field is set, so a constructed factory never holds a null
        // dependency.
        Guard.ThrowIf.Argument.IsNull(validator);
        Guard.ThrowIf.Argument.IsNull(filterExpressionConverter);

        _filterExpressionConverter = filterExpressionConverter;
        _validator = validator;
    }

    public DwgViewTemplateRootTreeItem CreateRootItem(ProductId templateId, string templateName)
    {
        Guard.ThrowIf.Argument.IsNull(templateName);

        return new DwgViewTemplateRootTreeItem(templateId, templateName);
    }

    public GraphicalLayoutInstanceTreeItem CreateGraphicalLayoutItem(DwgViewTemplateRootTreeItem parent, string name,
        GraphicalLayoutKind kind, DwgViewTemplateGraphicalLayoutMatcherId? id = null,
        ProductInstanceId? graphicalLayoutInstanceId = null)
    {
        Guard.ThrowIf.Argument.IsNull(parent);
        Guard.ThrowIf.Argument.IsNull(name);

        // The child gets its parent in the constructor and is then added to the parent's items, so
        // callers receive a node already attached. id and graphicalLayoutInstanceId stay null when
        // omitted.
        var item = new GraphicalLayoutInstanceTreeItem(name, kind, parent, id, graphicalLayoutInstanceId);
        parent.AddItem(item);

        return item;
    }

    public InstanceFilterTreeItem CreateInstanceFilterItem(GraphicalLayoutInstanceTreeItem parent,
        DwgViewTemplateInstanceFilterId? id = null, string? name = null)
    {
        Guard.ThrowIf.Argument.IsNull(parent);

        // A null name falls back to the Strings.NewInstanceFilter resource text; an empty string
        // is kept as given.
        var filterItem = new InstanceFilterTreeItem(id, name ?? Strings.NewInstanceFilter, parent);
        parent.AddItem(filterItem);

        return filterItem;
    }

    /// <summary>
    /// Same as the overload above, but the new instance filter becomes a child of a property
    /// filter, which is how nested filters are built.
    /// </summary>
    public InstanceFilterTreeItem CreateInstanceFilterItem(PropertyFilterTreeItem parent,
        DwgViewTemplateInstanceFilterId? id = null, string? name = null)
    {
        Guard.ThrowIf.Argument.IsNull(parent);

        var filterItem = new InstanceFilterTreeItem(id, name ?? Strings.NewInstanceFilter, parent);
        parent.AddItem(filterItem);

        return filterItem;
    }

    public FamilyFilterTreeItem CreateFamilyFilterItem(InstanceFilterTreeItem parent, IFamilyFacadeData facadeData,
        FilterByFamilyCondition condition,
        FamilyLocationInHierarchy familyLocation, AbsenceFamilyLocation absenceFamilyLocation,
        DwgViewTemplateFamilyFilterId? id = null)
    {
        Guard.ThrowIf.Argument.IsNull(familyLocation);
        Guard.ThrowIf.Argument.IsNull(facadeData);
        Guard.ThrowIf.Argument.IsNull(parent);

        // The family location is split into its Location and Level properties here; the extractor
        // joins them back into a FamilyLocationInHierarchy.
        var filterItem = new FamilyFilterTreeItem(id, facadeData, parent, _validator)
        {
            Condition = condition,
            FamilyLocation = familyLocation.Location,
            FamilyLocationLevel = familyLocation.Level,
            AbsenceFamilyLocation = absenceFamilyLocation
        };
        parent.AddItem(filterItem);

        return filterItem;
    }

    public ObligatoryFamilyFilterTreeItem CreateObligatoryFamilyFilterItem(InstanceFilterTreeItem parent,
        IFamilyFacadeData facadeData, DwgViewTemplateFamilyFilterId? id = null)
    {
        Guard.ThrowIf.Argument.IsNull(facadeData);
        Guard.ThrowIf.Argument.IsNull(parent);

        // Unlike a plain family filter, this node is made with no condition or location settings.
        var filterItem = new ObligatoryFamilyFilterTreeItem(id, facadeData, parent, _validator);
        parent.AddItem(filterItem);

        return filterItem;
    }

    public ForbiddenFamilyFilterTreeItem CreateForbiddenFamilyFilterItem(InstanceFilterTreeItem parent,
        IFamilyFacadeData facadeData, DwgViewTemplateFamilyFilterId? id = null)
    {
        Guard.ThrowIf.Argument.IsNull(facadeData);
        Guard.ThrowIf.Argument.IsNull(parent);

        var filterItem = new ForbiddenFamilyFilterTreeItem(id, facadeData, parent, _validator);
        parent.AddItem(filterItem);

        return filterItem;
    }

    public PropertyFilterTreeItem CreatePropertyFilterItem(FamilyFilterTreeItemBase parent,
        IPropertyData propertyData,
        DwgViewTemplatePropertyFilter? filter = null)
    {
        Guard.ThrowIf.Argument.IsNull(propertyData);
        Guard.ThrowIf.Argument.IsNull(parent);

        // With no filter given, a blank one is made: no id, the field taken from propertyData.Id,
        // an empty format string, no conditions and no nested instance filter.
        filter ??= new DwgViewTemplatePropertyFilter(null, propertyData.Id, string.Empty, ConstantList<PropertyFilterCondition>.Empty, Optional<DwgViewTemplateInstanceFilter>.None );

        var filterItem = new PropertyFilterTreeItem(filter, propertyData, parent, _filterExpressionConverter);
        parent.AddItem(filterItem);

        return filterItem;
    }
}
