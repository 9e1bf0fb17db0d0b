/*
 * Reports an error when the rule item's master product is found in the catalog but its equipment
 * type differs from the element type of the item's parent. Empty ids and products not found give
 * no error, and the catalog turns both types into display names for the message.
 */
namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItemValidators;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.Resources;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ComponentIsNotAvailableForElementTypeErrorProvider : IJointElementSelectionRuleErrorProvider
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
        var jointElementType = treeItem.Parent.ElementType;

        if (!productsCatalog.TryGetAvailableProductInfo(masterProductId, out var productInfo) || productInfo.EquipmentType == jointElementType)
        {
            error = string.Empty;
            return false;
        }

        // For a parent of type A and a product of type B, the message gets the product name, then
        // A's name, then B's name, in that order.
        error = Strings.ComponentIsNotAvailableForElementTypeError(productInfo.ProductName, productsCatalog.GetJointElementTypeName(jointElementType), productsCatalog.GetJointElementTypeName(productInfo.EquipmentType));
        return true;
    }
}
