/*
 * Builds product view data for a merge session from a view and its product. The id overload loads
 * the view through readAccess and then takes the same path as the view overload, so both yield
 * data built the same way.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Collaboration.Merge.Data.Providers.ProductView;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentProductViewDataProvider : IConcurrentProductViewDataProvider
{
    private readonly IConcurrentProductDataProvider _productDataProvider;


    public ConcurrentProductViewDataProvider( IConcurrentProductDataProvider productDataProvider )
    {
        Guard.ThrowIf.Argument.IsNull( productDataProvider );

        _productDataProvider = productDataProvider;
    }

    public IProductViewData GetData( IReadOnlyProductView view, IRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull( view );
        Guard.ThrowIf.Argument.IsNull( readAccess );

        // The product is found from the model of the view's data object, not from a product
        // reference on the view, and is read through readAccess.
        var product = _productDataProvider.GetData( view.Id.DataObjectId.ModelId, readAccess );

        return new ProductViewData( view.Id, view.GetViewCatalog(), view.GetViewName(), product, view.GetDataTypeId() );
    }

    public IProductViewData GetData( RepositoryObjectId viewId, IRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull( readAccess );
        Guard.ThrowIf.Argument.IsNull( viewId );

        // The raw id is wrapped as a ViewId for the lookup.
        var view = readAccess.GetProductView( new ViewId( viewId ) );

        return GetData( view, readAccess );
    }
}
