/*
 * Contract for predefined family data. It can be requested by the predefined family object, by its
 * repository object id or by its family id, each through a repository read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Collaboration.Merge.Data.Providers.Family;

public interface IConcurrentPredefinedFamilyDataProvider
{
	IPredefinedFamilyData GetData(IReadOnlyPredefinedFamily family, IRepositoryReadAccess readAccess);

	IPredefinedFamilyData GetData(RepositoryObjectId familyId, IRepositoryReadAccess readAccess);

	IPredefinedFamilyData GetData(FamilyId familyId, IRepositoryReadAccess readAccess);
}
