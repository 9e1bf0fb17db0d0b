/*
 * Declares the view path facade: a view document family with a required view name and an optional
 * catalog.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData;

[PredefinedFamily("{6E83A908-1E5E-4C86-B390-8B13224B589E}", "ViewName")]
[FacadeComparer(typeof(ViewPathEqualityComparer))]
public interface IViewPath : IViewDocumentFamily, ISingleFamilyFacade
{
    /// <summary>
    /// The first argument is the literal Name, not the member name ViewName. The catalog below also
    /// passes a clarification string.
    /// </summary>
    [FamilyProperty("Name", "ViewName", nameof(ViewParameters), PropertyEditMode.Hidden)]
    string ViewName { get; }

    [FamilyProperty(nameof(ViewPath.Catalog), nameof(ViewPath.Catalog), nameof(ViewParameters), PropertyEditMode.Hidden,
                    clarification: "ViewCategoryHierarchyCatalogClarification")]
    string? Catalog { get; }
}
