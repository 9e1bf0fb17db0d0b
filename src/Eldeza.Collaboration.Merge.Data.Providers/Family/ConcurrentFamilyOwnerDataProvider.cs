/*
 * Turns a family's owner into FamilyOwnerDataWithKind, tagging the data with whether the owner is
 * a product, a product view or a product instance. GetOwnerData asks the family for its owner and
 * returns null when there is none. Otherwise it passes one lambda per owner kind to GetResultFrom.
 * Each lambda forwards to the matching provider and wraps that provider's data with the matching
 * FamilyOwnerKind. Only the view and product instance providers receive the read access.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;
using Eldeza.Collaboration.Merge.Data.Providers.ProductView;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

using Prisarix.Common.Guard;


namespace Eldeza.Collaboration.Merge.Data.Providers.Family;

/// <summary>
/// One instance per lifetime scope tagged by IMergeSessionLifetimeTag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentFamilyOwnerDataProvider : IConcurrentFamilyOwnerDataProvider
{
    private readonly IConcurrentProductDataProvider _productDataProvider;

    private readonly IConcurrentProductInstanceDataProvider _productInstanceDataProvider;

    private readonly IConcurrentProductViewDataProvider _viewDataProvider;

    public ConcurrentFamilyOwnerDataProvider(IConcurrentProductDataProvider productDataProvider,
        IConcurrentProductInstanceDataProvider productInstanceDataProvider,
        IConcurrentProductViewDataProvider viewDataProvider)
    {
        ThrowIf.Argument.IsNull(viewDataProvider);
        ThrowIf.Argument.IsNull(productInstanceDataProvider);
        ThrowIf.Argument.IsNull(productDataProvider);

        _productDataProvider = productDataProvider;
        _productInstanceDataProvider = productInstanceDataProvider;
        _viewDataProvider = viewDataProvider;
    }

    /// <summary>
    /// Returns null, not an empty value, when the family has no owner, so callers must handle a
    /// missing owner.
    /// </summary>
    public FamilyOwnerDataWithKind? GetOwnerData(IReadOnlyFamily family,
        IRepositoryReadAccess readAccess)
    {
        ThrowIf.Argument.IsNull(readAccess);
        ThrowIf.Argument.IsNull(family);

        if (!family.TryGetReadOnlyFamilyOwner(out var ownerOrNull))
            return null;

        // Each lambda maps one owner kind to its helper; the result is whatever the helper picked
        // by GetResultFrom returns.
        return ownerOrNull.GetResultFrom(
            product => GetProductData(product),
            view => GetViewData(view, readAccess),
            productInstance => GetProductInstanceData(productInstance, readAccess)
        );
    }

    private FamilyOwnerDataWithKind GetProductData(IReadOnlyProduct product)
    {
        // The product provider is called without the read access, unlike the providers for the
        // other two kinds.
        var productData = _productDataProvider.GetData(product);

        return new FamilyOwnerDataWithKind(FamilyOwnerKind.Product, productData);
    }

    private FamilyOwnerDataWithKind GetProductInstanceData(IReadOnlyProductInstance productInstance,
        IRepositoryReadAccess readAccess)
    {
        var productInstanceData = _productInstanceDataProvider.GetData(productInstance, readAccess);

        return new FamilyOwnerDataWithKind(FamilyOwnerKind.ProductInstance, productInstanceData);
    }

    private FamilyOwnerDataWithKind GetViewData(IReadOnlyProductView view,
        IRepositoryReadAccess readAccess)
    {

        var viewData = _viewDataProvider.GetData(view, readAccess);

        return new FamilyOwnerDataWithKind(FamilyOwnerKind.View, viewData);
    }
}
