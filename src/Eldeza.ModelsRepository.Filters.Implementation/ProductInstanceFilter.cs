/*
 * Combines the registered family filters into a decision for one product instance, starting from
 * its parent's result. A parent that is already Allowed or Denied is passed on with no pending
 * filters. Only a NotSet parent makes the instance run the filters the parent left undecided. Any
 * Denied stops evaluation at once, and filters that still answer NotSet are collected for the
 * children. If none remain, the instance is Allowed.
 */
using System;
using System.Collections.Generic;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Filters.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ProductInstanceFilter : IProductInstanceFilter
{
  public ProductInstanceFilterResult IsInstanceFiltered(IReadOnlyList<IProductFilter> productInstanceFilters,
    IReadOnlyList<IViewDocumentFilter> viewFilteringFamilies, ProductInstanceFilterResult parentValue)
  {
    Guard.ThrowIf.Argument.IsNull(viewFilteringFamilies);
    Guard.ThrowIf.Argument.IsNull(productInstanceFilters);

    switch (parentValue.FilterResult)
    {
      case FilteringByFamilyResult.Allowed:
        return new ProductInstanceFilterResult(FilteringByFamilyResult.Allowed, ConstantList<IFamilyFilter>.Empty);

      case FilteringByFamilyResult.Denied:
        return new ProductInstanceFilterResult(FilteringByFamilyResult.Denied, ConstantList<IFamilyFilter>.Empty);

      case FilteringByFamilyResult.NotSet:
        return FilterProductInstance(productInstanceFilters, viewFilteringFamilies, parentValue.NotSetFilters);

      default:
        throw new ArgumentOutOfRangeException(nameof(parentValue.FilterResult));
    }
  }

  private static ProductInstanceFilterResult FilterProductInstance(
    IReadOnlyList<IProductFilter> productInstanceFilters,
    IReadOnlyList<IViewDocumentFilter> viewFilters,
    ConstantList<IFamilyFilter> filters)
  {
    // With no product filters on this instance, nothing is evaluated and the parent's pending
    // filters are passed on unchanged as NotSet.
    if (productInstanceFilters.Count == 0)
      return new ProductInstanceFilterResult(FilteringByFamilyResult.NotSet, filters);

    ConstantList<IFamilyFilter>.Builder? notSetFilterList = null;

    foreach (IFamilyFilter familyFilter in filters)
    {
      FilteringByFamilyResult result = familyFilter.Filter(viewFilters, productInstanceFilters);

      if (result == FilteringByFamilyResult.Denied)
        return new ProductInstanceFilterResult(FilteringByFamilyResult.Denied, ConstantList<IFamilyFilter>.Empty);

      if (result == FilteringByFamilyResult.NotSet)
      {
        // The builder is created only when the first NotSet appears, sized to the full filter
        // count so it never needs to grow.
        notSetFilterList ??= ConstantList.CreateBuilder<IFamilyFilter>(filters.Count);
        notSetFilterList.Value.Add(familyFilter);
      }
    }

    // Example: pending filters that answer Allowed, NotSet and Allowed give NotSet with a
    // one-element list, while all Allowed give Allowed with an empty list.
    return notSetFilterList == null
      ? new ProductInstanceFilterResult(FilteringByFamilyResult.Allowed, ConstantList<IFamilyFilter>.Empty)
      : new ProductInstanceFilterResult(FilteringByFamilyResult.NotSet, notSetFilterList.Value.MoveToConstant());
  }
}
