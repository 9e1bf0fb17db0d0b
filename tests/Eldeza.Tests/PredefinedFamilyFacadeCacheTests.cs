/*
 * Checks that project-lifetime data caches are filled from the model and follow changes to it.
 * Each test starts an application, opens a project in a fresh folder and writes to the model in
 * one transaction. It then asks a cache for an entry by id and spins for up to 20 s until the
 * entry's data matches. The first test then changes the connection point's width and waits for the
 * cache to show the new value. The second test checks that a product's two nested instances reach
 * its cache entry in creation order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Bim.CacheControllers's predefined family facade cache controller under Eldeza.ModelsRepository.DataCache.Implementation's predefined family cache wrapper (both project lifetime):
/// the project's facade cache of space connection points (the one Eldeza.CadVentilation.Commands's create-linear-volume command picks from) gets
/// a connection point's facade once its entry is asked for, and follows a change of it in the model; Eldeza.ModelsRepository.DataCache.Implementation's product
/// registrator registers Eldeza.Bim.CacheControllers's product controllers, so a product's nested instances reach its cache entry.
/// </summary>
public sealed class PredefinedFamilyFacadeCacheTests : IDisposable
{
    /// <summary>
    /// Random per instance, so tests do not share project files; Dispose removes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_space_connection_point_reaches_the_project_s_facade_cache_and_follows_its_width()
    {
        using var application = new StartedApplication(_dataFolder);
        // Declared after the application, so the project is disposed first.
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Assigned inside the transaction callback and read after the transaction returns.
        FamilyId pointId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.NewProduct().TryAddPredefinedFamily<ISpaceConnectionPoint>(out var point));
            // Starting width of 0.3 m, which the first wait expects to find in the cache.
            point.EditableFacade().SetProperty(p => p.Width, Width(0.3));
            pointId = point.Id;
        }, TransactionDescription.AddingProduct));

        var cache = new Factory<IConcurrentDataCacheWithCreation<ISpaceConnectionPoint>>().Create(project);
        // Asking for the entry is what starts the cache filling it; the id is passed untyped.
        var entry = cache.GetOrAddDataCacheEntry(pointId.AsUntyped());
        // Waits until the entry has data and its width equals 0.3 m; returns false after 20 s,
        // which fails the assertion.
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out var facade) && facade.Width.Equals(Width(0.3)), TimeSpan.FromSeconds(20)));

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // Single is enough because this project holds only the one product made above.
            Assert.True(access.GetProducts().Single().TryGetPredefinedFamily<ISpaceConnectionPoint>(out var point));
            // The width goes to 0.5 m, the value the cache must follow.
            point.EditableFacade().SetProperty(p => p.Width, Width(0.5));
        }, TransactionDescription.AddingProduct));

        // Reads through the cache by id instead of the entry, and waits for 0.5 m.
        Assert.True(SpinWait.SpinUntil(() => cache.TryGetCachedData(pointId.AsUntyped(), out var facade) && facade.Width.Equals(Width(0.5)),
            TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task A_product_s_nested_instances_reach_its_cache_entry_through_the_registered_product_controller()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId productId = default;
        var instanceIds = new List<InstanceId>();
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // Makes two component products, each with a space connection point, and nests an
            // instance of each in the product. The ids are listed in creation order.
            for (var index = 0; index < 2; index++)
            {
                var component = access.NewProduct();
                component.AddFamilyOrThrow<ISpaceConnectionPoint>();
                instanceIds.Add(product.NewProductInstance(component).Id.AsUntyped());
            }

            productId = product.Id;
        }, TransactionDescription.AddingProduct));

        // Asking for the product's entry starts the cache building its nested-instances data.
        var entry = new Factory<IConcurrentDataCacheWithCreation<IProductWithNestedInstances>>().Create(project)
            .GetOrAddDataCacheEntry(productId.AsUntyped());

        // SequenceEqual needs the same ids in the same order as they were created.
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out var data) && data.NestedInstances.ToList().Select(i => i.Id).SequenceEqual(instanceIds),
            TimeSpan.FromSeconds(20)));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Converts metres into a Length; CreateOrThrow throws on a value it rejects.
    /// </summary>
    private static Length Width(double meters) => Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(meters));
}
