/*
 * Declares how each kind of node in the view template tree is created. The parent parameters fix
 * the nesting. A root holds graphical layout instances, which hold instance filters. Those hold
 * family filters, which hold property filters, and a property filter can hold an instance filter
 * again.
 */
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

internal interface IConcurrentDwgViewTemplateItemsFactory
{
    DwgViewTemplateRootTreeItem CreateRootItem(ProductId templateId, string templateName);
    /// <summary>
    /// The matcher id and the layout instance id are optional and default to null.
    /// </summary>
    GraphicalLayoutInstanceTreeItem CreateGraphicalLayoutItem(DwgViewTemplateRootTreeItem parent, string name, GraphicalLayoutKind kind, DwgViewTemplateGraphicalLayoutMatcherId? id = null, ProductInstanceId? graphicalLayoutInstanceId = null);
    InstanceFilterTreeItem CreateInstanceFilterItem(GraphicalLayoutInstanceTreeItem parent, DwgViewTemplateInstanceFilterId? id = null, string? name = null);
    /// <summary>
    /// This overload nests an instance filter under a property filter rather than under a layout
    /// instance.
    /// </summary>
    InstanceFilterTreeItem CreateInstanceFilterItem(PropertyFilterTreeItem parent, DwgViewTemplateInstanceFilterId? id = null, string? name = null);
    /// <summary>
    /// The general family filter needs a condition and both location values. The obligatory and
    /// forbidden kinds below take only the family data.
    /// </summary>
    FamilyFilterTreeItem CreateFamilyFilterItem(InstanceFilterTreeItem parent, IFamilyFacadeData facadeData, FilterByFamilyCondition condition, FamilyLocationInHierarchy familyLocation, AbsenceFamilyLocation absenceFamilyLocation, DwgViewTemplateFamilyFilterId? id = null);
    ObligatoryFamilyFilterTreeItem CreateObligatoryFamilyFilterItem(InstanceFilterTreeItem parent, IFamilyFacadeData facadeData, DwgViewTemplateFamilyFilterId? id = null);
    ForbiddenFamilyFilterTreeItem CreateForbiddenFamilyFilterItem(InstanceFilterTreeItem parent, IFamilyFacadeData facadeData, DwgViewTemplateFamilyFilterId? id = null);
    /// <summary>
    /// The parent is the family filter base type, so a property filter can sit under any of the
    /// three family filter kinds.
    /// </summary>
    PropertyFilterTreeItem CreatePropertyFilterItem(FamilyFilterTreeItemBase parent, IPropertyData propertyData, DwgViewTemplatePropertyFilter? filter = null);
}
