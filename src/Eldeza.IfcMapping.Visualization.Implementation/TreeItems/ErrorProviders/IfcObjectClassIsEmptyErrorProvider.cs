/*
 * Reports a class translation rule whose IFC object class is empty. All other items yield false
 * and an empty message.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcObjectClassIsEmptyErrorProvider
    : IIfcMappingProfileTreeItemErrorProvider
{
    public bool DoesTreeItemHaveError(IIfcMappingProfileTreeItem treeItem,
                                      out string                 error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        // The property pattern also requires a non-null IfcObjectClass, so a null object class
        // gives no error here.
        if (treeItem is IfcMappingProfileClassTranslationRuleTreeItem typedClassTranslationRule &&
            typedClassTranslationRule.IfcObjectClass is { IsEmpty: true })
        {
            // The invalid-class provider skips empty classes, so an empty class gets only this
            // message.
            error = Strings.IfcObjectClassIsEmptyError;
            return true;
        }

        error = string.Empty;
        return false;
    }
}
