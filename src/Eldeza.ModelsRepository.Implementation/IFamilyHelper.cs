/*
 * Resolves a family's facade id, owner kind or owner through a given connection data access. The
 * Try methods return false when no owner information is found.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Implementation;

public interface IFamilyHelper
{
    FamilyFacadeId      GetFamilyFacadeId(      FamilyId familyId, IRepositoryConnectionDataAccess dataAccess );
    bool                TryGetFamilyOwnerKind(  FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out FamilyOwnerKind familyOwnerKind );
    bool                TryGetFamilyOwner(      FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out OneOfFamilyOwners familyOwner );
}
