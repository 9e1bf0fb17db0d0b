/*
 * Null-object tree item that stands in when no property translation rule is selected. It shows
 * empty text and cannot produce editor contexts.
 */
using System;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.TreeItems;

internal sealed class EmptyIfcMappingProfilePropertyTranslationRuleTreeItem : TemplateConfigurationTreeViewItemBase<FilteringTreeViewItemNode>, IIfcMappingProfilePropertyTranslationRuleTreeItem
{
    /// <summary>
    /// The constructor is private, so Instance is the only object of this type. It passes empty
    /// text and null to the base.
    /// </summary>
    private EmptyIfcMappingProfilePropertyTranslationRuleTreeItem() : base(string.Empty, null)
    {
    }

    /// <summary>
    /// One shared instance, so callers can compare by reference.
    /// </summary>
    public static EmptyIfcMappingProfilePropertyTranslationRuleTreeItem Instance { get; } = new EmptyIfcMappingProfilePropertyTranslationRuleTreeItem();

    /// <summary>
    /// Both context factories throw InvalidOperationException instead of returning a placeholder,
    /// so callers must not offer mask editing for this item.
    /// </summary>
    public IfcImportMaskEditorContext CreateImportMaskEditorContext()
    {
        throw new InvalidOperationException("An empty tree item has no import mask editor context.");
    }

    public IfcExportMaskEditorContext CreateExportMaskEditorContext()
    {
        throw new InvalidOperationException("An empty tree item has no export mask editor context.");
    }
}
