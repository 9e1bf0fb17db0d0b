/*
 * Reports whether a mapping profile tree item has an invalid export mask. Only property
 * translation rule items with mapping turned on are checked: an export mask editor context is
 * built from the item and handed whole to the injected validator, whose result and message are
 * passed back unchanged. Every other item reports no error.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcExportMaskIsInvalidErrorProvider :
    IIfcMappingProfileTreeItemErrorProvider
{
    private readonly IConcurrentIfcExportMaskValidator _validator;

    public IfcExportMaskIsInvalidErrorProvider(IConcurrentIfcExportMaskValidator validator)
    {
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        _validator = validator;
    }

    public bool DoesTreeItemHaveError(IIfcMappingProfileTreeItem treeItem,
                                      out string                 error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        // Properties with mapping turned off are not checked, so their mask may hold any value.
        if (treeItem is not IfcMappingProfilePropertyTranslationRuleTreeItem
                typedTranslationRuleItem ||
            !typedTranslationRuleItem.IsMappingEnabled)
        {
            // The out value is an empty string, not null, when no check is made.
            error = string.Empty;
            return false;
        }

        IfcExportMaskEditorContext context = typedTranslationRuleItem.CreateExportMaskEditorContext();
        // A true result from the validator is returned as true here and marks the item as having
        // an error.
        return _validator.TryGetError(context, out error);
    }
}
