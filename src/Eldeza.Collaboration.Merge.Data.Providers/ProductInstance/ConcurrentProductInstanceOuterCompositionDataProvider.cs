/*
 * Computes the outer composition of a product instance, meaning the data of whatever directly
 * contains it. If the instance id has no context, the container is the product of the instance's
 * own model. Otherwise the chain is built from the outside in. It starts from the product of the
 * top object's model, then walks the context path. Each enclosing instance's data is built with
 * the previous link as its outer composition.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;

internal static class ConcurrentProductInstanceOuterCompositionDataProvider
{
    #region Public methods

    public static OneOfProductInstanceCompositionsData GetData( IReadOnlyProductInstance instance,
                                                                IRepositoryReadAccess readAccess,
                                                                IConcurrentProductDataProvider productDataProvider,
                                                                IConcurrentProductInstanceDataProviderInternal productInstanceDataProvider )
    {
        Guard.ThrowIf.Argument.IsNull( productInstanceDataProvider );
        Guard.ThrowIf.Argument.IsNull( productDataProvider );
        Guard.ThrowIf.Argument.IsNull( readAccess );
        Guard.ThrowIf.Argument.IsNull( instance );

        var instanceId = instance.Id;

        if ( instanceId.IsContextEmpty )
        {
            return GetOuterProductData( instanceId, readAccess, productDataProvider );
        }

        var prevData = GetOuterProductData( new ProductInstanceId( instanceId.TopObjectId ), readAccess, productDataProvider );

        var context = ContextPath.EmptyContextPath;
        // Example: a root path of products A then B gives two passes. A is loaded with the empty
        // context and the top product as its outer composition. B is then loaded with context [A]
        // and A's data as its outer composition, and B's wrapped data is returned. The target
        // instance itself is never built here.
        foreach ( var product in instanceId.ContextId.RootPathId.Forward() )
        {
            var contextId = InstanceContextId.FromPath( ref context );
            var chainCompositionInstanceId = new ProductInstanceId( product, contextId );
            var chainCompositionInstance = readAccess.GetProductInstance( chainCompositionInstanceId );

            var chainCompositionData = productInstanceDataProvider.GetDataInternal( chainCompositionInstance, prevData );
            prevData = new OneOfProductInstanceCompositionsData( chainCompositionData );
            // context grows by one product per pass, so each link's context holds exactly the
            // products that come before it in the path.
            context = context.PushToTail( product );
        }

        return prevData;
    }

    #endregion
    #region Private methods

    private static OneOfProductInstanceCompositionsData GetOuterProductData( ProductInstanceId instanceId,
                                                                             IRepositoryReadAccess readAccess,
                                                                             IConcurrentProductDataProvider productDataProvider )
    {
        // The model id of the instance's data object selects the product whose data becomes the
        // outermost composition.
        return new OneOfProductInstanceCompositionsData( productDataProvider.GetData( instanceId.DataObjectId.ModelId, readAccess ) );
    }
    #endregion
}
