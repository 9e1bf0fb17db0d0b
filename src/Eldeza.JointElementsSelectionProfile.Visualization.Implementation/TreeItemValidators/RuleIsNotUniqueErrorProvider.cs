/*
 * Flags a selection rule as not unique when its parent reports the same rule as already used by a
 * sibling. Rules with an empty master product id are never flagged.
 */
namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItemValidators;

using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using Resources;
using TemplateConfigurationTreeView.ErrorProviders;
using TreeItems;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class RuleIsNotUniqueErrorProvider
   : IJointElementSelectionRuleErrorProvider
   , ITemplateConfigurationTreeItemErrorProvider<JointElementSelectionRuleItem>
{
   public bool DoesTreeItemHaveError(JointElementSelectionRuleItem treeItem, out string error)
   {
      Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

      var masterProductId = treeItem.MasterProductId;
      if(masterProductId.IsEmpty())
      {
         error = string.Empty;
         return false;
      }
      
      // The null-forgiving Parent assumes that any rule with a master product sits under a parent
      // item. A parentless rule would throw NullReferenceException here.
      if(treeItem.Parent!.IsRuleUsedBySibling(treeItem))
      {
         error = Strings.RuleIsNotUniqueError;
         return true;
      }

      error = string.Empty;
      return false;
   }
}
