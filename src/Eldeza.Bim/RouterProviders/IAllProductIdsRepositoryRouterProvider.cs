using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;

namespace Eldeza.Bim.RouterProviders;

/// <summary>
/// Provides the repository router of the ids of all the project's products.
/// </summary>
public interface IAllProductIdsRepositoryRouterProvider : IRouterProvider<IRepositoryDescriptionRouter<IReadOnlyCollection<RepositoryObjectId>>>
{
}
