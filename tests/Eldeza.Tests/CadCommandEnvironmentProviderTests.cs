using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadCommands's command environment provider as Eldeza.CadCommands.Implementation's registers make it for a typed command: the environment it hands back
/// after the command has awaited and the collector has moved objects is still the one it was given.
/// </summary>
public sealed class CadCommandEnvironmentProviderTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_environment_read_after_an_await_and_a_compacting_collection_is_the_one_given()
    {
        using var application = new StartedApplication(_dataFolder);

        await application.RunCommand(async provider =>
        {
            await Task.Yield();
            GC.Collect(2, GCCollectionMode.Forced, true, true);

            Assert.Same(application.Host.DocManager, provider.CadEnvironment.DocManager);
        });
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
