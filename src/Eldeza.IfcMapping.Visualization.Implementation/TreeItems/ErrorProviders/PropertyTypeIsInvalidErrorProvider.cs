/*
 * Reports a property translation rule whose property type is not among the types the rule offers.
 * Empty property types and other item types yield no error.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Prisarix.Common.Guard;
using System.Linq;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class PropertyTypeIsInvalidErrorProvider
    : IIfcMappingProfileTreeItemErrorProvider
{
    public bool DoesTreeItemHaveError(IIfcMappingProfileTreeItem treeItem,
                                      out string                 error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        // An empty property type is skipped, so only a set but unlisted type is an error.
        if (treeItem is not IfcMappingProfilePropertyTranslationRuleTreeItem typedTranslationRule ||
            typedTranslationRule.PropertyType.IsEmpty)
        {
            error = string.Empty;
            return false;
        }

        // Contains<object> compares by each value's Equals. Example: offered types {X, Y} with the
        // rule set to Z gives the error.
        if (!typedTranslationRule.AvailablePropertyTypes.Values.Contains<object>(typedTranslationRule.PropertyType))
        {
            error = Strings.PropertyTypeIsInvalidError;
            return true;
        }

        error = string.Empty;
        return false;
    }
}
