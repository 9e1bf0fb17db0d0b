/*
 * Contract for product view data, taken either from the view object or from its repository object
 * id, each through a repository read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Collaboration.Merge.Data.Providers.ProductView;

public interface IConcurrentProductViewDataProvider
{
	IProductViewData GetData(IReadOnlyProductView view, IRepositoryReadAccess readAccess);

	IProductViewData GetData(RepositoryObjectId viewId, IRepositoryReadAccess readAccess);
}
