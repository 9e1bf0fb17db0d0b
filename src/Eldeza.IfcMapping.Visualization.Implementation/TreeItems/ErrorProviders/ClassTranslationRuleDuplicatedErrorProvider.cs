/*
 * Reports a class translation rule whose IFC object class is also used by another rule under the
 * same parent. Any other kind of tree item yields no error. The uniqueness decision comes entirely
 * from the injected usage provider.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ClassTranslationRuleDuplicatedErrorProvider
    : IIfcMappingProfileTreeItemErrorProvider
{
    private readonly IConcurrentIfcObjectClassUsageProvider _objectClassUsageProvider;

    public ClassTranslationRuleDuplicatedErrorProvider(IConcurrentIfcObjectClassUsageProvider objectClassUsageProvider)
    {
        Guard.ThrowIf.Argument.IsNull(objectClassUsageProvider, nameof(objectClassUsageProvider));
        _objectClassUsageProvider = objectClassUsageProvider;
    }

    public bool DoesTreeItemHaveError(IIfcMappingProfileTreeItem treeItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        // Items that are not class translation rules get false and an empty message, so the
        // validator moves on to its next provider.
        if (treeItem is not IfcMappingProfileClassTranslationRuleTreeItem typedClassTranslationRule)
        {
            error = string.Empty;
            return false;
        }

        // The rule passes itself as owner so the provider can leave its own use out of the count.
        // Only the Class part of the rule's object class is compared.
        if (_objectClassUsageProvider.IsUsedBySibling(typedClassTranslationRule,
                                                      typedClassTranslationRule.IfcObjectClass.Class))
        {
            // Same fixed message for every duplicate; the clashing sibling is not named.
            error = Strings.ClassTranslationRuleIsNotUniqueError;
            return true;
        }

        error = string.Empty;
        return false;
    }
}
