using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;

internal static class ValidatorHelper
{
    /// <summary>
    /// Level 0 of a specific ancestor means the item itself, so it counts the same as
    /// Self. A null item throws.
    /// </summary>
    internal static bool IsSelfLocation(TemplateConfigurationFamilyFilterItem familyFilterItem)
    {
        Guard.ThrowIf.Argument.IsNull(familyFilterItem);

        return familyFilterItem.FamilyLocation == FamilyLocation.Self ||
               familyFilterItem != null &&
               familyFilterItem.FamilyLocation == FamilyLocation.SpecificLevel &&
               familyFilterItem.FamilyLocationLevel == 0;
    }
}
