/*
 * Builds product instance data for a merge session. Both public GetData overloads end in
 * GetDataInternal. The id overload loads the instance and calls the instance overload. That
 * overload first resolves the chain of enclosing compositions through
 * ConcurrentProductInstanceOuterCompositionDataProvider, passing this object so that each link in
 * the chain is also built by GetDataInternal.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentProductInstanceDataProvider
    : IConcurrentProductInstanceDataProviderInternal, IConcurrentProductInstanceDataProvider
{
    private readonly IConcurrentProductDataProvider _productDataProvider;


    public ConcurrentProductInstanceDataProvider( IConcurrentProductDataProvider productDataProvider )
    {
        Guard.ThrowIf.Argument.IsNull( productDataProvider );

        _productDataProvider = productDataProvider;
    }

    public IProductInstanceData GetData( IReadOnlyProductInstance instance, IRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull( instance );
        Guard.ThrowIf.Argument.IsNull( readAccess );

        // The outer composition must be computed first, because GetDataInternal requires it as an
        // initialized argument.
        var outerComposition =
            ConcurrentProductInstanceOuterCompositionDataProvider.GetData( instance, readAccess, _productDataProvider, this );

        return GetDataInternal( instance, outerComposition );
    }

    public IProductInstanceData GetData( RepositoryObjectId objectId, IRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull( objectId );
        Guard.ThrowIf.Argument.IsNull( readAccess );

        // The raw object id is wrapped as a ProductInstanceId for the lookup; the loaded instance
        // then follows the same path as a direct call.
        var instanceId = new ProductInstanceId( objectId );
        var instance = readAccess.GetProductInstance( instanceId );

        return GetData( instance, readAccess );
    }

    public IProductInstanceData GetDataInternal( IReadOnlyProductInstance instance, OneOfProductInstanceCompositionsData outerComposition )
    {
        // A default, uninitialized outerComposition is rejected before anything is read from the
        // instance.
        Guard.ThrowIf.Argument.IsStructNotInitialized( outerComposition.IsValid, nameof(outerComposition) );
        Guard.ThrowIf.Argument.IsNull( instance );

        // Product data comes from the instance's Product through the single-argument product
        // provider overload, which takes no readAccess.
        return new ProductInstanceData(
            instance.Id, instance.GetProductInstanceName(), outerComposition, _productDataProvider.GetData( instance.Product ),
            instance.GetDataTypeId()
        );
    }
}
