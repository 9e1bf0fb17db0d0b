using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives a view's families grouped by facade.
/// </summary>
public interface IConcurrentViewFamiliesProvider : IConcurrentCalculationBlock<RepositoryObjectId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>
{
}
