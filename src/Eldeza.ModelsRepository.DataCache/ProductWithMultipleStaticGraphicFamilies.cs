/*
 * Record pairing a product's name and id; both can be set only at construction or through
 * with-expressions.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache; 

public sealed record ProductWithMultipleStaticGraphicFamilies(string Name, ProductId ProductId) {
	public string Name { get; init; } = Name;
	public ProductId ProductId { get; init; } = ProductId;
}
