/*
 * Picks the text shown for a family. A hidden family's name is placed into the HiddenFamilyName
 * resource format, and any other family shows its plain name.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.TemplateConfigurationTreeView.Items.Resources;

namespace Eldeza.TemplateConfigurationTreeView.Items
{
    public static class FamilyDisplayNames
    {
        public static string Get(IFamilyFacadeData facadeData)
        {
            Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));

            return facadeData.Accessibility == FamilyAccessibility.Hidden
                ? Strings.HiddenFamilyName(facadeData.Name)
                : facadeData.Name;
        }
    }
}
