/*
 * Checks that adding a linear volume family to a new product makes the GUI descriptor cache build
 * an entry for that family, and that the descriptor carries the name the family facade schema
 * gives the family's description. The family id is read back through a read connection after the
 * commit, then used to create the cache entry that is polled for up to twenty seconds.
 */
using System;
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
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Bim.CacheControllers: in an open project, a family the repository gains reaches a client data cache through one of the BIM cache
/// controllers, as Eldeza.ModelsRepository.DataCache.Implementation's family wrapper subscribes it to Eldeza.DescriptionRouters.PipelineImplementation's router pipeline, and is read back from the cache.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class BimCacheControllersTests : IDisposable
{
    /// <summary>
    /// Unique per test-class instance; Dispose removes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_s_drawable_family_gets_its_gui_descriptor_named_as_the_schema_names_its_family()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The transaction's mode is given explicitly through TransactionInfo, as Default.
        Assert.True(repository.TryExecuteTransaction(access => access.NewProduct().TryAddPredefinedFamily<ILinearVolume>(out _),
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        ILinearVolume volume;
        using (var read = repository.ReadConnection())
        {
            // The fresh project holds just the one product, so Single picks it; the cast gives
            // access to TryGetPredefinedFacade, which yields the linear volume facade with its
            // family id.
            Assert.True(((IReadOnlyProductInstanceComposition)read.GetProducts().Single()).TryGetPredefinedFacade<ILinearVolume>(out volume));
        }

        // The entry is created for the family's untyped id, which is the key the descriptor is
        // built under.
        var entry = new Factory<IConcurrentDataCacheWithCreation<IFamilyGuiDescriptor>>().Create(project).GetOrAddDataCacheEntry(volume.FamilyId.AsUntyped());

        IFamilyGuiDescriptor? descriptor = null;
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out descriptor), TimeSpan.FromSeconds(20)));
        // The schema comes from the application lifetime, not the project, and holds the
        // predefined family descriptions whose names the descriptor must match.
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime);
        Assert.Equal(schema.GetPredefinedFamilyDescription(typeof(ILinearVolume))!.Name, descriptor!.Name);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
