using System;
using System.IO;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The application lifetime as DllMain.Init builds it, on the CAD host stand-in.
/// </summary>
public sealed class CadEnvironmentTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void Application_reactors_start_with_the_plugin_environment_and_attach_the_plugin_reactors_to_the_host()
    {
        // As Init runs the application reactors: the initializer makes the plug-in's environment
        // through the application lifetime's factory and hands it to each reactor.
        using var application = new StartedApplication(_dataFolder);
        var host = application.Host;

        Assert.Single(host.ViewReactorManager.Reactors);
        Assert.Single(host.QuitReactorRegistrator.Reactors);
        Assert.Single(host.EditorReactorRegistrator.Reactors);
        Assert.Single(host.DbObjectDeserializationReactorManager.Reactors);
        Assert.NotNull(host.MouseClickReactorRegistrator.Reactor);
        Assert.NotEmpty(host.DocManagerReactorRegistrator.Reactors);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
