/*
 * Builds a product picker's collection from project and standard products, then drives project
 * updates and view enabling against stubs. ProjectAndStandardProductCollection keeps both lists
 * together in ByName order, and ProjectProductsInfoUpdateManager applies a new list of data cache
 * entries to it. Entry serves as both cache entry and product data, with a null name standing for
 * an entry whose data is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductCategorization.Ui;
using Eldeza.ProductCategorization.Ui.Converters;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.ProductCategorization.Ui: the project and standard products of a product picker, and the standard views a project already uses.
/// </summary>
public sealed class ProductCategorizationUiTests
{
    /// <summary>
    /// Ordinal comparison on the product name, so "C" &lt; "D" &lt; "S" and digits sort before
    /// letters.
    /// </summary>
    private static readonly IComparer<CategorizedProduct> ByName = Comparer<CategorizedProduct>.Create((x, y) => string.CompareOrdinal(x.Data, y.Data));

    [Fact]
    public void The_project_products_follow_the_data_cache_renamed_removed_and_added_in_order_but_ignored()
    {
        // Each NewId has its own model, so ignored is the only entry in its model.
        Entry kept = new(NewId(), "B"), removed = new(NewId(), "A"), ignored = new(NewId(), "0");
        var standard = new[] { Program(NewId(), "S") }.ToCategorizedProducts("Standard");
        var collection = new ProjectAndStandardProductCollection(
            new CategorizedProductsBuilder("Project").SetProducts(new ProjectProducts([kept, removed])).Build(), standard, ByName);

        // B is renamed to D, A's data is gone, and C is new. The manager is given ignored's model
        // and "0" is missing from the result, so the entry from that model is not added.
        new ProjectProductsInfoUpdateManager(collection, ignored.Id.DataObjectId.ModelId, "Project")
            .UpdateProjectProducts([kept with { Name = "D" }, removed with { Name = null }, new Entry(NewId(), "C"), ignored]);

        // Project and standard products come out as one list in name order.
        Assert.Equal(["C", "D", "S"], collection.Select(p => p.Data));
    }

    [Fact]
    public void A_standard_view_the_project_uses_is_listed_disabled()
    {
        var (productId, used, free) = (new ProductId(NewId().DataObjectId), new ViewId(NewId().DataObjectId), new ViewId(NewId().DataObjectId));
        var program = Program(productId.RepositoryObjectId, "S", used, free);

        // The project's product uses the view used, so that view is listed disabled while free
        // stays enabled.
        var views = new ProgramProductsWithViewsBuilder(new StandardProductsData(ConstantList.Create(program)))
            .Build([new CategorizedProductWithViews(productId, used, "S", "Project", true)]);

        // Ordering by IsEnabled puts false first, which fixes the order for the comparison.
        Assert.Equal([(used, false), (free, true)], views.Select(v => (v.ViewId, v.IsEnabled)).OrderBy(v => v.IsEnabled));
    }

    private static InstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    /// <summary>
    /// Every view is named after its product and created with false.
    /// </summary>
    private static IProgramProductData Program(RepositoryObjectId id, string name, params ViewId[] views) =>
        new ProgramProductData(new ProductId(id), name, views.Select(v => (IProgramViewData)new ProgramViewData(v, name, false)).ToConstantList());

    private static IProgramProductData Program(InstanceId id, string name) => Program(id.DataObjectId, name);

    private sealed record ProjectProducts(IReadOnlyList<IDataCacheEntry<IProductData>> Products) : IProductsWithFamilyData
    {
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
    }

    /// <summary>
    /// GetData returns null when Name is null, which the update treats as a removed product.
    /// </summary>
    private sealed record Entry(InstanceId Id, string? Name) : IDataCacheEntry<IProductData>, IProductData, IProductName
    {
        public Type DataIfaceId => typeof(IProductData);
        public IProductData GetData() => Name is null ? null! : this;
        public IProductName ProductName => this;
        public IDataCacheEntry<CategoryHierarchy> CategoryHierarchy => null!;
        public IReadOnlyList<IDataCacheEntry<IViewData>> Views => [];
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
        public FamilyId FamilyId => default;
        string IProductName.Name => Name!;
    }
}
