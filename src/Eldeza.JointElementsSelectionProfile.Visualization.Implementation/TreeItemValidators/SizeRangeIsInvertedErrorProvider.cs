/*
 * Checks that a selection rule's height and width ranges are not inverted, meaning the start of a
 * range is not greater than its end. Height is checked before width, and only the first inverted
 * range is reported.
 */
namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItemValidators;

using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Resources;
using TreeItems;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class SizeRangeIsInvertedErrorProvider
   : IJointElementSelectionRuleErrorProvider
   , TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<JointElementSelectionRuleItem>
{
   /// <summary>
   /// As expression-bodied properties, these read the localized string on every access instead of
   /// caching it in a field.
   /// </summary>
   private static string HeightRangeIsInvertedError => Strings.HeightRangeIsInvertedError;

   private static string WidthRangeIsInvertedError => Strings.WidthRangeIsInvertedError;

   public bool DoesTreeItemHaveError(JointElementSelectionRuleItem treeItem, out string error)
   {
      Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));
      // For example, a height from 3 m to 2 m returns the height message, and width is not
      // examined even if it is also inverted.
      if(IsRangeInverted(treeItem.Height.FromValue, treeItem.Height.ToValue))
      {
         error = HeightRangeIsInvertedError;
         return true;
      }

      if(IsRangeInverted(treeItem.Width.FromValue, treeItem.Width.ToValue))
      {
         error = WidthRangeIsInvertedError;
         return true;
      }

      error = string.Empty;
      return false;
   }

   private static bool IsRangeInverted(OptionalLength rangeFrom, OptionalLength rangeTo)
   {
      // A range with either end unset counts as open and is never inverted. For example, from 3 m
      // with no end passes.
      if(rangeFrom.ValueIsSet == false ||
         rangeTo.ValueIsSet == false)
      {
         return false;
      }

      return rangeFrom.Value.GreaterThan(rangeTo.Value, Meter.Zero);
   }
}
