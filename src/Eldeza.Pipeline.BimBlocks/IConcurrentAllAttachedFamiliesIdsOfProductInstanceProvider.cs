using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the families attached to a product instance grouped by facade.
/// </summary>
public interface IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider : IConcurrentCalculationBlock<ProductInstanceId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>
{
}
