using System.Windows;

using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;

/// <summary>
/// Gives the export mask of a property translation rule as the user edits it.
/// </summary>
internal interface IIfcExportMaskProvider
{
	/// <summary>
	/// Lets the user edit the rule's export mask; true with the edited mask when the user accepts a valid one.
	/// </summary>
	bool TryProvide(Window ownerWindow, IIfcMappingProfilePropertyTranslationRuleTreeItem treeItem, out IfcExportMaskOfTreeItem mask);
}
