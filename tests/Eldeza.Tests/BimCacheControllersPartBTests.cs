/*
 * Checks, inside a started application with an opened project, that asking the data cache for a
 * placed instance's GUI descriptor eventually yields data that names the instance after its
 * product and lists the product's family. The test builds a fan product with a linear volume
 * family and places it in a room product, all in one repository transaction. It then requests the
 * instance's cache entry and polls it, because the entry can be empty when first returned. Each
 * test run uses its own temporary data folder, which Dispose removes.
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
using Eldeza.ModelsRepository.SpaceModel;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Bim.CacheControllers's product GUI descriptor controllers in an open project: an instance placed in a product gets its descriptor
/// through the instance wrapper (the optional IFC-model and documentation presences absent), its drawable family as the
/// family descriptor cache's entry of that family in the instance.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class BimCacheControllersPartBTests : IDisposable
{
    /// <summary>
    /// A fresh folder name per test class instance keeps runs from sharing stored project data;
    /// xUnit creates a new instance for each fact, so each fact gets its own folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_placed_instance_gets_its_gui_descriptor_with_its_product_s_name_and_drawable_family()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // These ids are set inside the transaction callback and read after it, so the assertions
        // below rely on the callback having run by the time TryExecuteTransaction returns true.
        ProductInstanceId instance = default;
        FamilyId volume = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var fan = access.NewNamedProduct("Fan", null);
            Assert.True(fan.TryAddPredefinedFamily<ILinearVolume>(out var family));
            volume = family.Id;
            instance = access.NewNamedProduct("Room", null).NewProductInstance(fan).Id;
        }, TransactionDescription.AddingProduct));

        var entry = new Factory<IConcurrentDataCacheWithCreation<IProductInstanceGuiDescriptor>>().Create(project).GetOrAddDataCacheEntry(instance.AsUntyped());

        IProductInstanceGuiDescriptor? descriptor = null;
        // Polls for up to twenty seconds because the entry may start without data; descriptor
        // stays null until TryGetData succeeds, which is why the ! below is only reached after the
        // wait passed.
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out descriptor), TimeSpan.FromSeconds(20)));
        Assert.Equal(instance.GetProductInstanceNameWithSequenceNumber("Fan"), descriptor!.Name);
        Assert.Equal(ProductInstanceKind.Regular, descriptor.Kind);
        // Only the linear volume family was added to the fan, and the test expects it as the one
        // inner family; ids are compared by DataObjectId after rewrapping the descriptor's id in
        // FamilyId.
        Assert.Equal(volume.DataObjectId, new FamilyId(Assert.Single(descriptor.InnerFamilies.ToArray()).Id).DataObjectId);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
