/*
 * Reports an error exactly when the rule item has no master product id, the one case the series
 * and element-type checks skip, so an item without a product gets this message and not theirs.
 */
namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItemValidators;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.Resources;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ComponentIsNotSelectedErrorProvider : IJointElementSelectionRuleErrorProvider
{
    public bool DoesTreeItemHaveError(JointElementSelectionRuleItem treeItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        if (!treeItem.MasterProductId.IsEmpty())
        {
            error = string.Empty;
            return false;
        }

        error = Strings.ComponentIsNotSelectedError;
        return true;
    }
}
