using System.Collections.Generic;

using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.Filters;

/// <summary>
/// Filters a product instance in a view from its families and its parent's result.
/// </summary>
public interface IProductInstanceFilter
{
  /// <summary>
  /// The filtering of the instance with the families <paramref name="productInstanceFilters"/>.
  /// </summary>
  ProductInstanceFilterResult IsInstanceFiltered(IReadOnlyList<IProductFilter> productInstanceFilters,
    IReadOnlyList<IViewDocumentFilter> viewFilteringFamilies, ProductInstanceFilterResult parentValue);
}
