/*
 * Holds the views on which a product instance is filtered; IsFilteredOn checks membership with a
 * linear scan of that array.
 */
using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

public sealed class ProductInstanceVisibilityData : IProductInstanceVisibilityData {
	public ProductInstanceVisibilityData(ImmutableArray<ViewId> filteredOnViews) {
		FilteredOnViews = filteredOnViews;
	}

	public ImmutableArray<ViewId> FilteredOnViews { get; }

	public bool IsFilteredOn(ViewId viewId) {
		return FilteredOnViews.Contains(viewId);
	}
}
