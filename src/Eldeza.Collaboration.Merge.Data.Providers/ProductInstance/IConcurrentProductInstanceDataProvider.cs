/*
 * Contract for product instance data, taken either from the instance object or from its repository
 * object id, each through a repository read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;

public interface IConcurrentProductInstanceDataProvider
{
	IProductInstanceData GetData(IReadOnlyProductInstance instance, IRepositoryReadAccess readAccess);

	IProductInstanceData GetData(RepositoryObjectId objectId, IRepositoryReadAccess readAccess);
}
