namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItemValidators;

using TemplateConfigurationTreeView;
using TreeItems;

/// <summary>
/// Finds the products catalog that belongs to the tree containing a selection rule item, for
/// validators that need catalog lookups.
/// </summary>
internal static class ValidatorHelper
{
   internal static EditorJointElementsProductsCatalog GetProductsCatalog(JointElementSelectionRuleItem ruleItem)
   {
      Guard.ThrowIf.Argument.IsNull(ruleItem, nameof(ruleItem));

      // The rule item is viewed as a tree view item so it can be searched from itself up through
      // its parents to the nearest JointElementsSelectionProfileRootTreeItem. Rules under the same
      // root therefore share one catalog.
      var rootItem = ((ITemplateConfigurationTreeViewItem)ruleItem).GetSelfOrClosestParentOrThrow<JointElementsSelectionProfileRootTreeItem>();
      var productsCatalog = rootItem.ProductsCatalog;
      return productsCatalog;
   }
}
