/*
 * Minimal facade contract that exposes only the family's identifier.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

public interface IFamilyFacadeBase
{
    FamilyId FamilyId { get; }
}
