/*
 * Reports a selection rule whose master product is listed as unavailable in the products catalog
 * of the rule's tree. It resolves the catalog through ValidatorHelper, asks the catalog for an
 * unavailable-product entry, and turns that entry's reason into a localized message. Rules without
 * a master product, or whose product is not flagged, produce no error and an empty message.
 */
namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItemValidators;

using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;
using Prisarix.Common.InternationalSystemOfUnits;
using Resources;
using TreeItems;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ComponentIsUnavailableErrorProvider
   : IJointElementSelectionRuleErrorProvider
   , ITemplateConfigurationTreeItemErrorProvider<JointElementSelectionRuleItem>
{
   public bool DoesTreeItemHaveError(JointElementSelectionRuleItem treeItem, out string error)
   {
      Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

      var masterProductId = treeItem.MasterProductId;
      // A rule with an empty master product id is not checked against the catalog at all. It
      // returns false with an empty message.
      if(masterProductId.IsEmpty())
      {
         error = string.Empty;
         return false;
      }

      var productsCatalog = ValidatorHelper.GetProductsCatalog(treeItem);
      // When the catalog reports no unavailable entry for the id, the rule passes. The out error
      // is set to empty so that callers never see stale text.
      if(productsCatalog.TryGetUnavailableProduct(masterProductId, out var unavailableProduct) is false)
      {
         error = string.Empty;
         return false;
      }

      // The null-forgiving operator relies on the Try pattern: a true result from
      // TryGetUnavailableProduct supplies the product entry.
      error = GetError(unavailableProduct!);
      return true;
   }

   private static string GetError(UnavailableJointElementProduct unavailableProduct)
   {
      // Each known reason picks its own message. NotFound uses a fixed text, while Deleted,
      // IsNotJointElement and HasSeveralEquipmentTypes include the product name. Any other reason
      // value throws ArgumentOutOfRangeException, so a new reason needs a case here.
      return unavailableProduct.Reason switch
      {
         JointElementProductUnavailabilityReason.NotFound => Strings.ComponentIsNotFoundError,
         JointElementProductUnavailabilityReason.Deleted => Strings.ComponentIsDeletedError(unavailableProduct.ProductName),
         JointElementProductUnavailabilityReason.IsNotJointElement => Strings.ComponentIsNotJointElementError(unavailableProduct.ProductName),
         JointElementProductUnavailabilityReason.HasSeveralEquipmentTypes => Strings.ComponentHasSeveralEquipmentTypesError(unavailableProduct.ProductName),
         _ => throw new ArgumentOutOfRangeException(nameof(unavailableProduct), unavailableProduct.Reason, null),
      };
   }
}
