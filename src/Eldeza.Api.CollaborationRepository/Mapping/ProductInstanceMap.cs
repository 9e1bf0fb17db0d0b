/*
 * Tracks one exchange product instance through mapping. It holds the instance's key and other
 * property values, the product map it belongs to, an optional system map and the repository
 * instance it ends up bound to.
 */
using System;
using System.ComponentModel;
using Eldeza.Api.Model;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Api.CollaborationRepository.Mapping;

[Localizable(false)]
internal sealed class ProductInstanceMap : BaseMap<IReadOnlyExchangeProductInstance>
{
    private ProductMap? _productMap;
    private IProductInstance? _productInstance;

    public ProductInstanceMap(IReadOnlyExchangeProductInstance exchangeProductInstance)
        : base(exchangeProductInstance)
    {
        Guard.ThrowIf.Argument.IsNull(exchangeProductInstance);

        ExchangeProductInstance = exchangeProductInstance;
    }

    /// <summary>
    /// Throws until MapProduct has been called. ProductInstanceMapper and the publisher both read
    /// it, so product links must be set first.
    /// </summary>
    public ProductMap Product => _productMap ?? throw new InvalidOperationException("ProductInstanceMap is not mapped to a product yet. Call MapProduct first.");

    public ProductMap? System { get; private set; }

    public IProductInstance ProductInstance => _productInstance ?? throw new InvalidOperationException("ProductInstanceMap is not mapped to a repository instance yet. Call Map first.");

    public IReadOnlyExchangeProductInstance ExchangeProductInstance { get; }

    /// <summary>
    /// Depends only on the repository instance link; the product and system links don't count.
    /// </summary>
    public override bool IsMapped => !(_productInstance is null);

    public void Map(IProductInstance productInstance)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance);

        _productInstance = productInstance;
    }

    public void MapProduct(ProductMap productMap)
    {
        Guard.ThrowIf.Argument.IsNull(productMap);

        _productMap = productMap;
    }

    public void MapSystem(ProductMap systemMap)
    {
        Guard.ThrowIf.Argument.IsNull(systemMap);

        System = systemMap;
    }

    /// <summary>
    /// Clears the value maps and the repository instance but keeps the product and system links, so
    /// the instance can be matched again or created anew.
    /// </summary>
    public override void ResetMap()
    {
        base.ResetMap();

        _productInstance = null;
    }
}
