using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;

/// <summary>
/// Identifies a product instance that is contained by a particular construction instance.
/// </summary>
internal readonly record struct ProductOnConstruction(ProductId Product, ProductInstanceId ConstructionId);
