/*
 * Pairs a view description, restricted to reference types implementing IViewDescription, with the
 * ID of its owning product.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.CacheControllers;

internal readonly record struct ViewDescriptionWithOwnerProductId<TRouterData>(
    TRouterData ViewDescription,
    ProductId ProductId)
    where TRouterData : class, IViewDescription;
