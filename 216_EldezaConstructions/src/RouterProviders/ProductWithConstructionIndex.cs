using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.RouterProviders;

/// <summary>
/// A product with the index of the constructions it holds at any depth.
/// </summary>
/// <param name="ProductId">The product.</param>
/// <param name="ConstructionIndex">Its constructions.</param>
public sealed record ProductWithConstructionIndex(RepositoryObjectId ProductId, ConstructionIndex ConstructionIndex);
