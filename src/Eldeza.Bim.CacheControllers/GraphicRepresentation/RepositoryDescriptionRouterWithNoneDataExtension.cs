/*
 * Adds three ways to build family routers from a router with no data. Each chain narrows the
 * products, takes any view description, selects families of the facade type, then projects each
 * result lightweightly. The projection keeps only the tuple's second item and wraps it with a flag
 * for possible untracked indirect dependencies. The methods differ only in the product filter and
 * that flag.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

internal static class RepositoryDescriptionRouterWithNoneDataExtension
{
	internal static IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFacade>> ForViewFamiliesFromAllProducts<TFacade>(this IRepositoryDescriptionRouterWithNoneData router) where TFacade : class, IPredefinedFamilyFacade, IViewDocumentFamily
	{
		// A null router throws before any chain is built.
		Guard.ThrowIf.Argument.IsNull(router!);
		// Every non-template product is routed here, and the flag is false because the family
		// reaches the wrapper directly from its product.
		return router.ForProducts<IAnyNotTemplateProductDescription>().ForViews<IAnyViewDescription>().ForFamilies<TFacade>().SelectLightweight(tuple => new FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFacade>(tuple.Item2, false));
	}

	internal static IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TLeader>> ForLeadersFromLeaderTemplateWithSubscriptionOnEveryProductFamily<TLeader>(this IRepositoryDescriptionRouterWithNoneData router) where TLeader : class, ILeaderBase
	{
		Guard.ThrowIf.Argument.IsNull(router!);
		// Only leader-template products are routed, and the flag is set to true for each leader
		// family.
		return router.ForProducts<ILeaderTemplateProductDescriptionWithEveryFamily>().ForViews<IAnyViewDescription>().ForFamilies<TLeader>().SelectLightweight(tuple => new FamilyFacadeWithPossibleUntrackedIndirectDependencies<TLeader>(tuple.Item2, true));
	}

	internal static IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFacade>> ForViewFamiliesFromViewTemplateWithSubscriptionOnEveryInstanceFamily<TFacade>(this IRepositoryDescriptionRouterWithNoneData router) where TFacade : class, IPredefinedFamilyFacade, IViewDocumentFamily
	{
		Guard.ThrowIf.Argument.IsNull(router!);
		// Products are routed first and then narrowed to their top instances of the every-family
		// type. The static lambda cannot capture state.
		return router.ForProducts<IProductWithDwgViewTemplateOptionDescription>().With(selector => selector.SelectTopInstances<IInstanceDescriptionWithEveryFamily>()).ForViews<IAnyViewDescription>().ForFamilies<TFacade>().SelectLightweight(static tuple => new FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFacade>(tuple.Item2, true));
	}
}
