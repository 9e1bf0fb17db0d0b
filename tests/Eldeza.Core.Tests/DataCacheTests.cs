/*
 * Checks small contract types of the data cache: layer lookup by view, aggregating products
 * grouped by IFC project, value equality of layout and instance-view records, and proportion
 * rounding. NewId gives a fresh object id in a fresh model on each call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Rules of the data cache's contracts (Eldeza.ModelsRepository.DataCache) that its builders and readers rest on.
/// </summary>
public sealed class DataCacheTests
{
    private static RepositoryObjectId NewId() => new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

    [Fact]
    public void A_layer_is_found_by_its_view_only()
    {
        var view = new ViewId(NewId());
        var data = new ProductInstanceUserDefinedLayersData(ImmutableArray.Create(new ProductInstanceLayerByView(view, "Ducts")));

        // The layer is found only under the view it was stored with; any other view misses.
        Assert.True(data.TryGetLayer(view, out var layer));
        Assert.Equal("Ducts", layer);
        Assert.False(data.TryGetLayer(new ViewId(NewId()), out _));
    }

    [Fact]
    public void Aggregating_products_are_taken_by_their_ifc_project()
    {
        var project = new ImportedIfcProjectId(IfcGuid.NewIfcGuid());
        var product = new IfcAggregatingProductData(new ProductId(NewId()), project, "A");
        var data = new IfcProducts(ConstantList.Create(product, new IfcAggregatingProductData(new ProductId(NewId()), new ImportedIfcProjectId(IfcGuid.NewIfcGuid()), "B")));

        // Only the product of the requested project comes back, because the second product belongs
        // to another project.
        Assert.Equal(new[] { product }, data.GetAggregatingProductsData(project).AsEnumerable());
        // ContainsProduct finds the product by its id.
        Assert.True(data.ContainsProduct(product.ProductId));
    }

    [Fact]
    public void Layout_data_are_equal_whatever_the_layouts_order()
    {
        var first = new ProductInstanceWithMultipleDwgViewLayoutsData("I", "V", "T", "L1", ConstantList.Create("L1", "L2"));

        // The layouts list is compared regardless of order, but a list without L2 makes the data
        // unequal.
        Assert.Equal(first, new ProductInstanceWithMultipleDwgViewLayoutsData("I", "V", "T", "L1", ConstantList.Create("L2", "L1")));
        Assert.NotEqual(first, new ProductInstanceWithMultipleDwgViewLayoutsData("I", "V", "T", "L1", ConstantList.Create("L1")));
    }

    [Fact]
    public void An_instance_with_a_view_equals_only_the_same_pair()
    {
        var instance = new ProductInstanceId(new InstanceId(NewId()));
        var view = new ViewId(NewId());

        // Equality compares both members, so the same instance with another view is unequal.
        Assert.Equal(new ProductInstanceWithViewId(instance, view), new ProductInstanceWithViewId(instance, view));
        Assert.NotEqual(new ProductInstanceWithViewId(instance, view), new ProductInstanceWithViewId(instance, new ViewId(NewId())));
    }

    [Theory]
    [InlineData(-0.1, 0)]
    [InlineData(0.9, 0.25)]
    [InlineData(1.0, 0.25)]
    [InlineData(1.5, 0.5)]
    [InlineData(3, 1)]
    public void A_proportion_rounds_the_target_up_to_a_quarter_a_half_or_the_whole_of_4_m(double target, double expected)
    {
        // The whole length is 4 m in every case.
        Assert.True(Length.TryCreate(new Meter(4), out var length));

        // The target is divided by 4 m and raised to the next of 0, 0.25, 0.5 and 1. So 0.9 gives
        // 0.225 and thus 0.25, while 1.0 gives exactly 0.25. 1.5 gives 0.375 and thus 0.5, 3 gives
        // 0.75 and thus 1, and -0.1 falls to 0.
        Assert.Equal(expected, ElementProportion.Create(Distance.CreateOrThrow(new Meter(target)), length).Value);
    }

    /// <summary>
    /// Minimal aggregating-products data: the given list and no inner cache entries.
    /// </summary>
    private sealed class IfcProducts(ConstantList<IfcAggregatingProductData> products) : IIfcModelAggregatingProductsData
    {
        public ConstantList<IfcAggregatingProductData> AggregatingProducts => products;

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
    }
}
