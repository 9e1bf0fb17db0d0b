/*
 * Denies products that belong to a construction the view hides. It reads the hidden construction
 * ids from the view filters, then checks the product's own construction or, failing that, the
 * construction it is bound to. A product with its own construction filter gets Denied or NotSet,
 * never Allowed. A bound product with a valid id gets Denied or Allowed, and every other case is
 * NotSet.
 */
using System;
using System.Collections.Generic;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.Filters.Implementation;

[FamilyFilterAttribute]
internal sealed class ConstructionFamilyFilter : IFamilyFilter
{
  public FilteringByFamilyResult Filter(IReadOnlyList<IViewDocumentFilter> viewFilters,
    IReadOnlyList<IProductFilter> productInstanceFilterFamilies)
  {
    Guard.ThrowIf.Argument.IsNull(productInstanceFilterFamilies);
    Guard.ThrowIf.Argument.IsNull(viewFilters);

    if (!FilterProvider.TryGetFilter(viewFilters.ToReadOnly(),
      out IVisibleConstructionsSelection? constructionsSelection))
      return FilteringByFamilyResult.Allowed;

    IReadOnlyList<InstanceId> hiddenLevels = constructionsSelection.HiddenConstructionIds;

    // An empty hidden list can deny nothing, so the product lookups are skipped.
    if (hiddenLevels.Count == 0)
      return FilteringByFamilyResult.Allowed;

    ReadOnlyList<IProductFilter> instanceFilterFamilies = productInstanceFilterFamilies.ToReadOnly();

    // The construction filter is tried before the binding filter, so a product carrying both is
    // judged only by its own construction.
    if (FilterProvider.TryGetFilter(instanceFilterFamilies, out IConstruction? construction))
    {
      ProductInstanceId levelId = GetMarkerConstructionId(instanceFilterFamilies, construction);

      return IsHidden(levelId, hiddenLevels)
        ? FilteringByFamilyResult.Denied
        : FilteringByFamilyResult.NotSet;
    }

    if (FilterProvider.TryGetFilter(instanceFilterFamilies, out IConstructionBindingDisplay? bindingLevel))
    {
      // An invalid binding id is not compared and falls through to NotSet.
      if (bindingLevel.ConstructionId.IsValid)
      {
        return IsHidden(bindingLevel.ConstructionId, hiddenLevels)
          ? FilteringByFamilyResult.Denied
          : FilteringByFamilyResult.Allowed;
      }
    }

    return FilteringByFamilyResult.NotSet;
  }

  /// <summary>
  /// Uses a valid id from a mapping display filter among the same entries if there is one, and
  /// otherwise the bottom instance id of the construction's family.
  /// </summary>
  private static ProductInstanceId GetMarkerConstructionId(
    ReadOnlyList<IProductFilter> instanceFilterFamilies, IConstruction construction)
  {
    if (FilterProvider.TryGetFilter(instanceFilterFamilies, out IConstructionMappingDisplay? mappingConstruction))
    {
      if (mappingConstruction.ConstructionId.IsValid)
        return mappingConstruction.ConstructionId;
    }

    return construction.FamilyId.GetBottomInstanceId();
  }

  /// <summary>
  /// Compares the untyped form of the id with each hidden entry in turn, and returns false for an
  /// empty list.
  /// </summary>
  private static bool IsHidden(ProductInstanceId constructionId, IReadOnlyList<InstanceId> hiddenConstructionIds)
  {
    InstanceId untyped = constructionId.AsUntyped();

    foreach (InstanceId hiddenConstruction in hiddenConstructionIds.ToReadOnly())
    {
      if (untyped.Equals(hiddenConstruction))
        return true;
    }

    return false;
  }
}
