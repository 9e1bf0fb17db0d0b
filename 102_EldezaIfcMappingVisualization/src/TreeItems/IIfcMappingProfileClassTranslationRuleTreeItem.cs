using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// The IFC mapping profile tree's item of an IFC class translation rule.
/// </summary>
public interface IIfcMappingProfileClassTranslationRuleTreeItem : ITemplateConfigurationTreeViewItem;
