using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Editor.Basic.Reactors;

/// <summary>
/// Gathers the data of the family facades a repository can use: its own families and the standard ones.
/// </summary>
public interface IConcurrentActualFamilyFacadesDataProvider
{
    /// <summary>
    /// The facades of the repository's families that are not hidden, and the standard families.
    /// </summary>
    ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> GatherFacades(IRepositoryReadAccess readAccess);

    /// <summary>
    /// The facades of all the repository's families, hidden ones included, and the standard families.
    /// </summary>
    ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> GatherFacadesIncludingHidden(IRepositoryReadAccess readAccess);
}
