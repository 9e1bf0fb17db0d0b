/*
 * Pairs an export mask with the translation-rule tree item it belongs to.
 */
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization;

public sealed record IfcExportMaskOfTreeItem(IfcMappingPropertyExportMask Mask, IIfcMappingProfilePropertyTranslationRuleTreeItem TreeItem)
{
	/// <summary>
	/// Empty holds a mask with an empty name and no dependencies, plus the shared empty tree item.
	/// </summary>
	public static readonly IfcExportMaskOfTreeItem Empty = new(new IfcMappingPropertyExportMask(string.Empty, ConstantList<IfcMappingExportMaskDependency>.Empty), EmptyIfcMappingProfilePropertyTranslationRuleTreeItem.Instance);
}
