using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// The IFC mapping profile tree's item of a family translation rule.
/// </summary>
public interface IIfcMappingProfileFamilyTranslationRuleTreeItem : ITemplateConfigurationTreeViewItem;
