/*
 * Opens a project in a temporary data folder, resolves the colour-by-velocity cache from the
 * project lifetime, and checks that asking for an entry under a new instance id registers that
 * entry under the same id while leaving it without data. Dispose removes the folder after the
 * test.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataProvider;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.DataCache.Implementation's description router cache controllers: a cache whose controller is registered through the
/// controller registrator answers an entry request through its controller's wrapper.
/// </summary>
public sealed class DataCacheImplementationPartATests : IDisposable
{
    /// <summary>
    /// Each test class instance gets its own folder name from a fresh GUID, so test runs never
    /// share stored project data.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_requested_colour_by_velocity_entry_is_created_empty_by_its_controllers_wrapper_until_routing_fills_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var cache = new Factory<IConcurrentDataCacheInternal<IColorByVelocityData>>().Create(project);
        var id = new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

        var entry = cache.GetOrAddDataCacheEntry(id);

        Assert.Equal(id, entry.Id);
        Assert.True(cache.ContainsDataEntry(id));
        // Nothing has written data for the new entry yet, so TryGetData must report false.
        Assert.False(entry.TryGetData(out _));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
