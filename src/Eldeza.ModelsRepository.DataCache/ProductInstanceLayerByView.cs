/*
 * Pairs a view id with the name of the layer used on that view.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

public readonly record struct ProductInstanceLayerByView(ViewId ViewId, string LayerName) {
	
}
