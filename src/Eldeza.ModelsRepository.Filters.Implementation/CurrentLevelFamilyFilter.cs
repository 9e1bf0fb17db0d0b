/*
 * Judges a product by its current level against the levels the view hides. If the view has no
 * level selection, the product is allowed. If the product has no current level, or its level id
 * equals InstanceId.Empty, the result is NotSet. Otherwise the product is denied exactly when its
 * level id is among the hidden level ids.
 */
using System.Collections.Generic;
using System.Linq;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.Filters.Implementation;

[FamilyFilterAttribute]
internal sealed class CurrentLevelFamilyFilter : IFamilyFilter
{
  public FilteringByFamilyResult Filter(IReadOnlyList<IViewDocumentFilter> viewFilters,
    IReadOnlyList<IProductFilter> productInstanceFilterFamilies)
  {
    Guard.ThrowIf.Argument.IsNull(productInstanceFilterFamilies);
    Guard.ThrowIf.Argument.IsNull(viewFilters);

    if (!FilterProvider.TryGetFilter(viewFilters.ToReadOnly(), out IVisibleLevelsSelection? levelSelection))
      return FilteringByFamilyResult.Allowed;

    if (!FilterProvider.TryGetFilter(productInstanceFilterFamilies.ToReadOnly(), out IProductCurrentLevel? currentLevel))
      return FilteringByFamilyResult.NotSet;

    if (currentLevel.LevelId.Equals(InstanceId.Empty))
      return FilteringByFamilyResult.NotSet;

    return !levelSelection.HiddenLevelIds.Any(s => s.Equals(currentLevel.LevelId))
      ? FilteringByFamilyResult.Allowed
      : FilteringByFamilyResult.Denied;
  }
}
