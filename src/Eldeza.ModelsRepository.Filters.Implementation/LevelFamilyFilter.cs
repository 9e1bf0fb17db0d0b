/*
 * Judges a product that is itself a level against the view's hidden levels. If the view has no
 * level selection, the product is allowed, and a product with no level filter is NotSet. A level
 * is denied when the untyped form of its family id matches one of the hidden level ids.
 */
using System.Collections.Generic;
using System.Linq;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;

using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.Filters.Implementation;

[FamilyFilterAttribute]
internal sealed class LevelFamilyFilter : IFamilyFilter
{
  public FilteringByFamilyResult Filter(IReadOnlyList<IViewDocumentFilter> viewFilters,
    IReadOnlyList<IProductFilter> productInstanceFilterFamilies)
  {
    Guard.ThrowIf.Argument.IsNull(productInstanceFilterFamilies);
    Guard.ThrowIf.Argument.IsNull(viewFilters);

    if (!FilterProvider.TryGetFilter(viewFilters.ToReadOnly(), out IVisibleLevelsSelection? levelSelection))
      return FilteringByFamilyResult.Allowed;

    if (!FilterProvider.TryGetFilter(productInstanceFilterFamilies.ToReadOnly(), out ILevel? levelFilter))
      return FilteringByFamilyResult.NotSet;

    // The untyped form is needed so the family id can be compared with the InstanceId entries of
    // HiddenLevelIds.
    var levelFamilyId = levelFilter.FamilyId.AsUntyped();

    return !levelSelection.HiddenLevelIds.Any(s => s.Equals(levelFamilyId))
      ? FilteringByFamilyResult.Allowed
      : FilteringByFamilyResult.Denied;
  }
}
