/*
 * Exercises three cache-backed results of an opened project: the bound data of a placed instance,
 * the list of products offered for the level option, and the system data of a product carrying the
 * system family. Each test writes its products in one repository transaction, then polls the
 * matching cache entry or client query for up to twenty seconds until the expected result shows.
 * Every fact starts its own application and project on the class's temporary data folder, which
 * Dispose deletes if it exists.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Bim.CacheControllers's bound instance, level option and system controllers in an open project: each fills its cache for the
/// product or instance the repository gets.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class BimCacheControllersPartCTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_placed_instance_is_bound_with_its_visibility_entry()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The space graphic model description comes from the family schema created on the
        // application lifetime, not the project; the trailing ! takes it as present, and
        // TryAddFamily below adds it by description instead of by the generic predefined form.
        var spaceModel = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime).GetPredefinedFamilyDescription(typeof(ISpaceGraphicModel))!;
        ProductInstanceId instance = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var fan = access.NewProduct();
            Assert.True(fan.TryAddFamily(spaceModel, out _));
            // The instance lives in a second, unnamed product and refers to the first product as
            // the one it places.
            instance = access.NewProduct().NewProductInstance(fan).Id;
        }, TransactionDescription.AddingProduct));

        var entry = new Factory<IConcurrentDataCacheWithCreation<IBoundProductInstanceData>>().Create(project).GetOrAddDataCacheEntry(instance.AsUntyped());
        IBoundProductInstanceData? data = null;
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out data), TimeSpan.FromSeconds(20)));
        // Assert.Same checks identity: the bound data must hold the very entry object the
        // visibility cache returns for the same instance id, so the test expects one shared entry
        // per key rather than a new one per request.
        Assert.Same(new Factory<IConcurrentDataCacheWithCreation<IProductInstanceVisibilityData>>().Create(project).GetOrAddDataCacheEntry(instance.AsUntyped()), data!.ProductInstanceVisibilityData);
    }

    [Fact]
    public async Task A_level_product_is_listed_for_the_level_option()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(
            access => Assert.True(access.NewProduct().TryAddPredefinedFamily<ILevel>(out _)), TransactionDescription.AddingProduct));

        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Only one product gets the level family in this fresh project, so the target count is
        // exactly one; polling covers the time before the client list reflects the transaction.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsWithLevelOptionData().Products.Count == 1, TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task A_system_product_gets_its_system_data()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ProductId product = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var systemProduct = access.NewProduct();
            Assert.True(systemProduct.TryAddPredefinedFamily<ISystem>(out _));
            product = systemProduct.Id;
        }, TransactionDescription.AddingProduct));

        var entry = new Factory<IConcurrentDataCacheWithCreation<SystemData>>().Create(project).GetOrAddDataCacheEntry(product.AsUntyped());
        // Only success of TryGetData matters here; the system data's content is discarded.
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out _), TimeSpan.FromSeconds(20)));
    }

    public void Dispose()
    {
        // The folder is deleted only when it exists, so a fact that fails before anything is
        // written still disposes without error.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
