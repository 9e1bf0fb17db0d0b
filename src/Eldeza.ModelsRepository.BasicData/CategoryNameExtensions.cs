/*
 * Sorts category names into built-in groups by value equality against the built-in categories.
 * IsTemplate is true for any of six template or profile categories. IsNonModel widens that set
 * with documentation sets, reusing IsTemplate. Both throw on a null name.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData;

[Sun(6, "2.3.2", "true color")]
public static class CategoryNameExtensions
{
    public static bool IsNonModel(this CategoryName categoryName)
    {
        Guard.ThrowIf.Argument.IsNull(categoryName, "categoryName");
        // The template check runs first, so a template category is non-model without reaching the
        // documentation-sets comparison.
        return categoryName.IsTemplate() || categoryName.Equals(BuiltInCategories.DocumentationSets);
    }

    public static bool IsTemplate(this CategoryName categoryName)
    {
        Guard.ThrowIf.Argument.IsNull(categoryName, "categoryName");
        return categoryName.Equals(BuiltInCategories.Template) ||
               categoryName.Equals(BuiltInCategories.LeaderTemplates) ||
               categoryName.Equals(BuiltInCategories.TableViewsProfiles) ||
               categoryName.Equals(BuiltInCategories.DwgViewTemplates) ||
               categoryName.Equals(BuiltInCategories.JointElementsSelectionProfiles) ||
               categoryName.Equals(BuiltInCategories.IfcMappingProfiles);
    }
}
