/*
 * Builds a project lifetime directly from a configuration and adds a product with a linear volume
 * family. It then asks the project's drawable families data creator for that family's cache entry.
 * The entry must carry the family id and hold the same facade object the read connection returned.
 * The steps run in a fixed order: the folder and registrations, then the transaction, then the
 * read, then the entry.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating: in an open project, the drawable families' data creator builds a cacheless entry for a drawable family that no
/// creator of its own serves, with the data its predefined facade defines.
/// </summary>
public sealed class CachelessDataCacheEntryBuildingProjectTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_linear_volume_s_entry_holds_the_data_its_facade_defines_under_its_family_id()
    {
        using var application = new StartedApplication(_dataFolder);
        // The folder is created before the project lifetime is built on it.
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // Both the configuration and its project location are registered as instances in the
        // project scope, so services resolved there can take either one.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The transaction result is asserted so that a failed write stops the test before the
        // read.
        Assert.True(repository.TryExecuteTransaction(access => access.NewProduct().TryAddPredefinedFamily<ILinearVolume>(out _),
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));

        using var read = repository.ReadConnection();
        // The new product is the only one in the repository, so Single finds it. The cast exposes
        // its predefined linear volume facade.
        Assert.True(((IReadOnlyProductInstanceComposition)read.GetProducts().Single()).TryGetPredefinedFacade<ILinearVolume>(out var volume));
        var entry = new Factory<IConcurrentDrawableFamiliesDataCreator>().Create(project).Create(volume, read);

        // The entry is keyed by the family's id in untyped form.
        Assert.Equal(volume.FamilyId.AsUntyped(), entry.Id);
        // The entry's data must be the facade-defined kind. Its family cache hands back the very
        // facade passed in, not a copy.
        Assert.Same(volume, Assert.IsAssignableFrom<IDrawableFamilyDataDefinedByFacade<ILinearVolume>>(entry.GetData()).FamilyCache.GetData());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
