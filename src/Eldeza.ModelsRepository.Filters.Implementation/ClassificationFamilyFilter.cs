/*
 * Decides whether a product is hidden by the view's classification and discipline exclusions. If
 * the view filters contain no product view filter, the product is allowed. If there is a view
 * filter but the product has no classification, the result stays NotSet. Otherwise the product is
 * denied when its classification or its discipline appears in the matching exclusion list.
 */
using System.Collections.Generic;
using System.Linq;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ObjectsClassification;

using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.Filters.Implementation;

[FamilyFilterAttribute]
internal sealed class ClassificationFamilyFilter : IFamilyFilter
{
  public FilteringByFamilyResult Filter(IReadOnlyList<IViewDocumentFilter> viewFilters,
    IReadOnlyList<IProductFilter> productInstanceFilterFamilies)
  {
    Guard.ThrowIf.Argument.IsNull(productInstanceFilterFamilies);
    Guard.ThrowIf.Argument.IsNull(viewFilters);

    if (!FilterProvider.TryGetFilter(viewFilters.ToReadOnly(), out IProductViewFilters? productViewFilter))
      return FilteringByFamilyResult.Allowed;

    if (!FilterProvider.TryGetFilter(productInstanceFilterFamilies.ToReadOnly(), out IClassification? classification))
      return FilteringByFamilyResult.NotSet;

    IReadOnlyList<Classification> excludedClassifications = productViewFilter.ExcludedClassifications;
    IReadOnlyList<Discipline> excludedDisciplines = productViewFilter.ExcludedDisciplines;

    // One match in either list is enough to deny, and two empty exclusion lists always give
    // Allowed.
    return excludedClassifications.Contains(classification.Classification) ||
           excludedDisciplines.Contains(classification.Discipline)
      ? FilteringByFamilyResult.Denied
      : FilteringByFamilyResult.Allowed;
  }
}
