using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives a product's families grouped by facade.
/// </summary>
public interface IConcurrentAllFamiliesIdsOfProductProvider : IConcurrentCalculationBlock<ModelId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>
{
}
