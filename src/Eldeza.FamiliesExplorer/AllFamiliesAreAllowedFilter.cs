/*
 * Filter that returns true for every facade id. Its private constructor blocks outside creation,
 * so the single shared Instance is the only object of this type.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.FamiliesExplorer;

public sealed class AllFamiliesAreAllowedFilter : IFamilyAllowabilityFilter
{
    private static readonly AllFamiliesAreAllowedFilter AllFamiliesAreAllowedInstance = new AllFamiliesAreAllowedFilter();
    private AllFamiliesAreAllowedFilter() { }

    public static AllFamiliesAreAllowedFilter Instance => AllFamiliesAreAllowedInstance;

    public bool IsFamilyAllowed(FamilyFacadeId facadeId) => true;
}
