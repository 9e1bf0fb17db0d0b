/*
 * Closes the generic tree-item-to-visibility converter over the family translation rule tree item
 * interface, adding no members.
 */
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.Converters;

namespace Eldeza.IfcMapping.Visualization.Converters
{
    internal sealed class FamilyTranslationRuleItemToVisibilityConverter :
        TemplateConfigurationTreeItemToVisibilityConverter<IIfcMappingProfileFamilyTranslationRuleTreeItem>
    {
    }
}
