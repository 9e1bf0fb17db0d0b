/*
 * Contract for custom family data, reachable from the family object, its repository object id or
 * its family id, each through a repository read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Family;

public interface IConcurrentCustomFamilyDataProvider
{
	/// <summary>
	/// This overload takes the family object itself instead of an id.
	/// </summary>
	ICustomFamilyData GetData(IReadOnlyCustomFamily family, IRepositoryReadAccess readAccess);

	ICustomFamilyData GetData(RepositoryObjectId familyId, IRepositoryReadAccess readAccess);

	ICustomFamilyData GetData(FamilyId familyId, IRepositoryReadAccess readAccess);
}
