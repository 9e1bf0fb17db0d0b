/*
 * Reports a class translation rule whose chosen IFC object class is not among the classes the rule
 * offers. Empty classes are skipped here and left to the empty-class provider, so the two checks
 * never both fire.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Prisarix.Common.Guard;
using System.Linq;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcObjectClassIsInvalidErrorProvider
    : IIfcMappingProfileTreeItemErrorProvider
{
    public bool DoesTreeItemHaveError(IIfcMappingProfileTreeItem treeItem,
                                      out string                 error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        // Empty object classes return no error at this point.
        if (treeItem is not IfcMappingProfileClassTranslationRuleTreeItem typedClassTranslationRule ||
            typedClassTranslationRule.IfcObjectClass.IsEmpty)
        {
            error = string.Empty;
            return false;
        }

        // Contains<object> compares by each value's Equals. Example: offered values {A, B} with
        // the rule set to C gives the error, while B passes.
        if (!typedClassTranslationRule.AvailableIfcClasses.Values.Contains<object>(typedClassTranslationRule.IfcObjectClass))
        {
            error = Strings.IfcObjectClassIsInvalidError;
            return true;
        }

        error = string.Empty;
        return false;
    }
}
