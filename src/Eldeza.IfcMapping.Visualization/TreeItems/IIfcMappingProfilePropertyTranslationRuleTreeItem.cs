using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// The IFC mapping profile tree's item of a property translation rule, whose import and export
/// masks are edited in their editors.
/// </summary>
public interface IIfcMappingProfilePropertyTranslationRuleTreeItem : IIfcMappingProfileTreeItem
{
    IfcImportMaskEditorContext CreateImportMaskEditorContext();

    IfcExportMaskEditorContext CreateExportMaskEditorContext();
}
