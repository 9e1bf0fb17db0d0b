using System.Collections.Generic;

using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.Filters;

/// <summary>
/// Decides by one kind of family whether a product instance is shown in a view.
/// </summary>
public interface IFamilyFilter
{
  /// <summary>
  /// The decision for an instance with the families <paramref name="productInstanceFilterFamilies"/> in a view
  /// with the filters <paramref name="viewFilters"/>.
  /// </summary>
  FilteringByFamilyResult Filter(IReadOnlyList<IViewDocumentFilter> viewFilters,
    IReadOnlyList<IProductFilter> productInstanceFilterFamilies);
}
