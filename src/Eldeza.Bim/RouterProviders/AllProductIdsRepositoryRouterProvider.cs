using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.Bim.RouterProviders;

/// <summary>
/// Routes the id of every product of any kind, so the collection covers all the project's products.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class AllProductIdsRepositoryRouterProvider : IAllProductIdsRepositoryRouterProvider
{
    public IRepositoryDescriptionRouter<IReadOnlyCollection<RepositoryObjectId>> Provide(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));
        return router.With<RepositoryObjectId>(static selector => selector.SelectProducts<IAnyProductDescription>().SelectLightweight(RouterSelectors.SelectAnyProductId))
            .SelectLightweight(RouterSelectors.SelectAdditionalData);
    }
}
