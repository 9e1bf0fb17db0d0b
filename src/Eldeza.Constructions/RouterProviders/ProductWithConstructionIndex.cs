using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.RouterProviders;

/// <summary>
/// A product with the index of the constructions it holds at any depth.
/// </summary>
/// <param name="ProductId">The product.</param>
/// <param name="ProductName">The product's name.</param>
/// <param name="ConstructionIndex">Its constructions.</param>
public sealed record ProductWithConstructionIndex(RepositoryObjectId ProductId, string ProductName, ConstructionIndex ConstructionIndex);
