/*
 * Reports an error for a rule item whose master product is an available joint element in the
 * products catalog but has no series assigned. An empty product id is left to the not-selected
 * check, and a product the catalog does not list as an available joint element gives no error
 * here.
 */
namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItemValidators;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.Resources;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ComponentHasNoSeriesErrorProvider : IJointElementSelectionRuleErrorProvider
{
    public bool DoesTreeItemHaveError(JointElementSelectionRuleItem treeItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));
        var masterProductId = treeItem.MasterProductId;

        if (masterProductId.IsEmpty())
        {
            error = string.Empty;
            return false;
        }

        var productsCatalog = ValidatorHelper.GetProductsCatalog(treeItem);

        // Either condition clears the error: an unlisted product and a set series both return
        // false with an empty message.
        if (!productsCatalog.IsAvailableJointElement(masterProductId) || treeItem.Series != null)
        {
            error = string.Empty;
            return false;
        }

        error = Strings.ComponentHasNoSeriesError;
        return true;
    }
}
