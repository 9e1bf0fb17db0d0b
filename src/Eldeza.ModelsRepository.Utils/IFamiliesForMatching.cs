using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.Utils;

/// <summary>
/// The families an object presents, to be matched against the families a template requires.
/// </summary>
public interface IFamiliesForMatching
{
    /// <summary>
    /// Every family presented.
    /// </summary>
    ConstantSet<FamilyFacadeId> ToConstantSet();

    /// <summary>
    /// True when no required family is missing.
    /// </summary>
    bool DoesMatchRequiredFamilies(ConstantSet<FamilyFacadeId> requiredFamilies);

    /// <summary>
    /// The names of the required families missing, per filter.
    /// </summary>
    ConstantList<FamiliesMismatchInfo> GetFamilyMismatchesInfo(IRepositoryReadAccess readAccess, IReadOnlyProduct requiredFamiliesSource, ConstantSet<FamilyFacadeId> requiredFamilies);
}
