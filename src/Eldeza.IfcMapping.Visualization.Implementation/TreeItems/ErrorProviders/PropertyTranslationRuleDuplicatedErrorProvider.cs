/*
 * Reports a property translation rule whose IFC property is also used by a sibling rule. Only
 * rules with mapping enabled are checked. The check climbs from the rule to its family rule, then
 * to that family's instance rule, and asks the instance rule about siblings. The message names the
 * property as category and name joined by a dot, or the name alone.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class PropertyTranslationRuleDuplicatedErrorProvider :
    IIfcMappingProfileTreeItemErrorProvider
{
    public bool DoesTreeItemHaveError(IIfcMappingProfileTreeItem treeItem, out string error)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

        // The pattern needs both the right type and IsMappingEnabled true; a disabled rule never
        // reports a duplicate.
        if (treeItem is not IfcMappingProfilePropertyTranslationRuleTreeItem
            {
                IsMappingEnabled: true
            } translationRule)
        {
            error = string.Empty;
            return false;
        }

        // The rule must sit two levels below an instance rule. If that ancestor is not the
        // concrete instance rule type, no error is reported.
        if (translationRule.GetParentOrThrow<IIfcMappingProfileFamilyTranslationRuleTreeItem>()
                           .GetParentOrThrow<IIfcMappingProfileInstanceTranslationRuleTreeItem>() is not
            IfcMappingProfileInstanceTranslationRuleTreeItem typedInstanceTranslationRule)
        {
            error = string.Empty;
            return false;
        }

        if (typedInstanceTranslationRule.IsIfcPropertyUsedBySibling(translationRule))
        {
            // The message embeds the property name built below.
            error = Strings.IfcPropertyTranslationRuleIsNotUniqueError(GetIfcPropertyName(translationRule));
            return true;
        }

        error = string.Empty;
        return false;
    }

    /// <summary>
    /// Example: category "Cat" with name "Name" gives "Cat.Name"; a null or empty category gives
    /// just "Name".
    /// </summary>
    private static string GetIfcPropertyName([NotNull] IfcMappingProfilePropertyTranslationRuleTreeItem treeItem)
    {
        string? ifcPropertyCategory = treeItem.IfcPropertyCategory.Value;

        return string.IsNullOrEmpty(ifcPropertyCategory) switch
        {
            false => ifcPropertyCategory + "." + treeItem.IfcPropertyName,
            _     => treeItem.IfcPropertyName,
        };
    }
}
