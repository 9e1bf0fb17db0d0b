/*
 * Product map for a linear exchange product. Its repository product is a repeater of another
 * product's repository product over the given length.
 */
using System;
using System.ComponentModel;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Api.Model;
using Eldeza.Api.Repository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Repeater.GraphicCutting;

namespace Eldeza.Api.CollaborationRepository.Mapping;

[Localizable(false)]
internal sealed class LinearProductMap : ProductMap
{
    public LinearProductMap(IReadOnlyExchangeLinearProduct exchangeProduct, ProductsMap productsMap) : base(exchangeProduct)
    {
        Guard.ThrowIf.Argument.IsNull(productsMap);
        Guard.ThrowIf.Argument.IsNull(exchangeProduct);

        // Resolved through the given ProductsMap as a ProductMap, so MapNew can check whether it
        // is mapped.
        GraphicProduct = productsMap.GetOrAdd(exchangeProduct.GraphicProduct);
        Length = exchangeProduct.Length;
        // Created once per map and reused by every MapNew call. The cut start offset is twice
        // Meter.Epsilon.
        MeshCuttingSettings = new MeshCuttingAdditionalSettings
        {
            CutStartOffset = 2 * Meter.Epsilon
        };
    }

    private ProductMap GraphicProduct { get; }

    private Length Length { get; }

    private MeshCuttingAdditionalSettings MeshCuttingSettings { get; }

    public override void MapNew(RepositoryWriteAccess access)
    {
        // The graphic product must be mapped before this one because the repeater is built from
        // its repository product. Otherwise a plain Exception naming the exchange product is
        // thrown.
        if (!GraphicProduct.IsMapped)
            throw new Exception($"GraphicProduct {GraphicProduct.ExchangeProduct} is not mapped");

        Map(new ApiRepeaterFactory().CreateRepeater(access, GraphicProduct.Product, Length, MeshCuttingSettings));
    }
}
