/*
 * Contract for root object data of a predefined family, found by its repository object id through
 * a merge repository read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;

internal interface IConcurrentPredefinedFamilyModelDataProvider
{
	IRepositoryRootObjectData GetData(
		RepositoryObjectId familyId,
		IMergeRepositoryReadAccess readAccess);
}
