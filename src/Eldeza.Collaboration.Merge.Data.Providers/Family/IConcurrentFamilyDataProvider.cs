/*
 * Contract for family data that can be requested by repository object id, by family id or by the
 * family object, each through a repository read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Family;

public interface IConcurrentFamilyDataProvider
{
	IFamilyData GetData(RepositoryObjectId familyId, IRepositoryReadAccess readAccess);

	IFamilyData GetData(FamilyId familyId, IRepositoryReadAccess readAccess);

	IFamilyData GetData(IReadOnlyFamily family, IRepositoryReadAccess readAccess);
}
