using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Base of the view document controllers: routes every product's views of the description
/// <typeparamref name="TViewDescription"/> whose view is a <typeparamref name="TDocument"/>, with
/// the id of the product that owns the view, and leaves building the view's data to the subclass.
/// </summary>
internal abstract class ConcurrentDocumentCacheController<TViewDescription, TData, TDocument> :
    IConcurrentViewCacheController<ViewDescriptionWithOwnerProductId<TViewDescription>, TData>
    where TViewDescription : class, IViewDescription
    where TData : class, IViewData
    where TDocument : class, IReadOnlyProductView
{
    /// <summary>
    /// Builds the view's data from its description and its owner product's id.
    /// </summary>
    public abstract TData CreateData(ViewDescriptionWithOwnerProductId<TViewDescription> viewDescriptionWithOwnerProductId);

    /// <summary>
    /// A view is routed only when its type is the document type, the key the document data cache
    /// accessors are picked by.
    /// </summary>
    public IViewDescriptionRouter<ViewDescriptionWithOwnerProductId<TViewDescription>> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        return router
            .ForProducts<IAnyProductDescription>()
            .ForViews<TViewDescription>()
            .WhereLightweight(static data => data.description.ViewType == typeof(TDocument))
            .SelectLightweight(static data =>
                new ViewDescriptionWithOwnerProductId<TViewDescription>(data.description, new ProductId(data.data.Item2.Id)));
    }
}
