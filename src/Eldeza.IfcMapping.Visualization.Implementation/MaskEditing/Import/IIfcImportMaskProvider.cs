using System.Windows;

using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;

/// <summary>
/// Gives the import mask of a property translation rule as the user edits it.
/// </summary>
internal interface IIfcImportMaskProvider
{
	/// <summary>
	/// Lets the user edit the rule's import mask; true with the edited mask when the user accepts a valid one.
	/// </summary>
	bool TryProvide(Window ownerWindow, IIfcMappingProfilePropertyTranslationRuleTreeItem treeItem, out IfcImportMaskOfTreeItem mask);
}
