/*
 * Holds the user-defined layer chosen for a product instance on each view, and finds a layer by
 * view id.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.ModelsRepository.DataCache;

public sealed class ProductInstanceUserDefinedLayersData {
	public ProductInstanceUserDefinedLayersData(ImmutableArray<ProductInstanceLayerByView> layers) => Layers = layers;

	public ImmutableArray<ProductInstanceLayerByView> Layers { get; }

	public bool TryGetLayer(ViewId viewId, [MaybeNullWhen(returnValue: false)] out string layerName) {
		// Only the first entry with a matching view counts; with no match, layerName is null and
		// false is returned.
		var index = Layers.FirstIndexOfOrNull(layer => layer.ViewId == viewId);
		layerName = index.HasValue ? Layers[index.Value].LayerName : default;
		return index.HasValue;
	}
}
