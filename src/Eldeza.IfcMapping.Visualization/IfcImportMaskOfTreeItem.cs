/*
 * Pairs an import mask with the translation-rule tree item it belongs to.
 */
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization;

public sealed record IfcImportMaskOfTreeItem(IfcMappingPropertyImportMask Mask, IIfcMappingProfilePropertyTranslationRuleTreeItem TreeItem)
{
	/// <summary>
	/// Empty holds a mask with an empty name and no dependencies, plus the shared empty tree item.
	/// </summary>
	public static readonly IfcImportMaskOfTreeItem Empty = new(new IfcMappingPropertyImportMask(string.Empty, ConstantList<IfcMappingImportMaskDependency>.Empty), EmptyIfcMappingProfilePropertyTranslationRuleTreeItem.Instance);
}
