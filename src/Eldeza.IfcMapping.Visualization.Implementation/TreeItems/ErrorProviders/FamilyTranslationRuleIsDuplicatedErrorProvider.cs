/*
 * Reports a family translation rule that shares its FacadeId with another family rule under the
 * same instance translation rule. Other item types yield no error. Because the check is symmetric,
 * every member of a duplicate group gets the error, not just the later ones.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.StructLinq;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class FamilyTranslationRuleIsDuplicatedErrorProvider :
    IIfcMappingProfileTreeItemErrorProvider
{
    public bool DoesTreeItemHaveError(IIfcMappingProfileTreeItem treeItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        if (treeItem is not IfcMappingProfileFamilyTranslationRuleTreeItem typedTreeItem)
        {
            error = string.Empty;
            return false;
        }

        // Scans all children of the parent instance rule. Example: siblings with FacadeIds 5, 7
        // and 5 mean both items with 5 get the error and the 7 item does not.
        if (treeItem.GetParentOrThrow<IfcMappingProfileInstanceTranslationRuleTreeItem>().Items
                    .ToReadOnly()
                    .Where(item => AreDifferentFiltersWithSameFacade(item, typedTreeItem))
                    .Any())
        {
            error = Strings.FamilyTranslationRuleIsNotUniqueError;
            return true;
        }

        error = string.Empty;
        return false;
    }

    /// <summary>
    /// True only for two distinct items with equal FacadeIds, so an item never matches itself.
    /// </summary>
    private static bool AreDifferentFiltersWithSameFacade(IfcMappingProfileFamilyTranslationRuleTreeItem first,
                                                          IfcMappingProfileFamilyTranslationRuleTreeItem second)
    {
        // Identity is tested with != on the item type, and facades are compared with ==.
        return first != second &&
               first.FacadeId == second.FacadeId;
    }
}
