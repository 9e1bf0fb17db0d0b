/*
 * Runs a rule item through a list of selection rule error providers and reports the first error
 * found. Providers are tried in list order and the loop stops at the first one that reports an
 * error. Its message becomes the single error returned for the rule.
 */
namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItemValidators;

using System.Collections.Generic;
using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using TreeItems;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTreeItemValidator : IConcurrentTreeItemValidator
{
   private readonly IReadOnlyList<IJointElementSelectionRuleErrorProvider> _selectionRuleErrorProviders;

   public ConcurrentTreeItemValidator(IReadOnlyList<IJointElementSelectionRuleErrorProvider> selectionRuleErrorProviders)
   {
      Guard.ThrowIf.Argument.IsNull(selectionRuleErrorProviders, nameof(selectionRuleErrorProviders));
      _selectionRuleErrorProviders = selectionRuleErrorProviders;
   }

   public bool DoesSelectionRuleHaveErrors(JointElementSelectionRuleItem ruleItem, out string error)
   {
      Guard.ThrowIf.Argument.IsNull(ruleItem, nameof(ruleItem));

      // Order matters: if a rule fails two checks, only the earlier provider's message is returned
      // and later providers are not run. An empty list means every rule passes.
      foreach(var validator in _selectionRuleErrorProviders.ToReadOnly())
      {
         if(validator.DoesTreeItemHaveError(ruleItem, out error))
         {
            return true;
         }
      }

      // Providers that return false may still have written to error. This assignment resets the
      // message to empty, so a passing rule always yields empty text.
      error = string.Empty;
      return false;
   }
}
