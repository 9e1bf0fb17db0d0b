using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of the family that makes its product a leader (design) template: leaders are created by
/// it and it is never itself a construction.
/// </summary>
[PredefinedFamily("{5085C61C-8017-4B5B-A78B-9521A6C20E46}", "DesignTemplate")]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
public interface ILeaderTemplate : ISingleFamilyFacade;
