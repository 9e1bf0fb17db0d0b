using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives the facade of an attached family, or none for a family that is gone.
/// </summary>
public interface IConcurrentAttachedFamilyFacadeProvider : IConcurrentCalculationBlock<FamilyId, Optional<IFamilyFacadeBase>>
{
}
