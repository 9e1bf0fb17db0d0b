using System;
using System.IO;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Services;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The field id a product instance's placement is read under (Eldeza.ModelsRepository.SpaceModel's transformation provider through Eldeza.ServerUtils's
/// transformer), as the application lifetime built as Init builds it gives it.
/// </summary>
public sealed class ModelsRepositorySpaceModelTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void A_facade_property_is_read_under_the_id_its_attribute_declares()
    {
        using var application = new StartedApplication(_dataFolder);
        var provider = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(application.Lifetime);

        Assert.Equal(new DataValueFieldId("Transformation"), provider.FromPredefinedFacade((ISpaceGraphicModel m) => m.Transformation));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
