/*
 * Checks how the application answers the host's quit, and a close request when no project is open.
 * The first test takes the single quit reactor. Quit is vetoed while the project manager's busy
 * scope is held and passes once the scope is disposed, and no command-line strings are sent. The
 * second test shows CloseIfOpenAsync returning a failure with the not-opened message and
 * CloseAsync throwing.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Project;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The host's quit, as the application lifetime built as Init builds it answers it through the
/// project close listener and the project manager.
/// </summary>
public sealed class ProjectCloseTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void Quit_is_vetoed_and_not_sent_again_while_the_project_manager_is_busy_and_passes_once_it_is_idle()
    {
        using var application = new StartedApplication(_dataFolder);
        application.Host.DocManager.Open("Drawing1.dwg");
        var quitReactor = Assert.Single(application.Host.QuitReactorRegistrator.Reactors);

        // Holding this scope marks the project manager busy; disposing it below releases it.
        Assert.True(application.Services.BusyIndicator.TrySetProjectManagerBusy(out var busyScope));
        var busyQuit = new QuitController();
        quitReactor.BeginQuit(busyQuit);
        Assert.True(busyQuit.IsVetoed);

        busyScope!.Dispose();
        var idleQuit = new QuitController();
        quitReactor.BeginQuit(idleQuit);

        Assert.False(idleQuit.IsVetoed);
        // Neither quit sent anything to the host's command line.
        Assert.Empty(application.Host.CommandLineManager.ExecutedStrings);
    }

    [Fact]
    public async Task Closing_with_no_project_open_fails_when_asked_if_open_and_throws_when_asked_outright()
    {
        using var application = new StartedApplication(_dataFolder);
        var projectManager = application.Services.ProjectManager;

        var result = await projectManager.CloseIfOpenAsync();

        Assert.False(projectManager.IsProjectOpen());
        Assert.False(result.IsSuccess);
        Assert.Equal(Eldeza.Project.Resources.Strings.ProjectNotOpenedYet, result.GetErrorMessage());
        await Assert.ThrowsAsync<ProjectNotYetOpenException>(() => projectManager.CloseAsync());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Records whether the reactor vetoed the quit.
    /// </summary>
    private sealed class QuitController : IQuitReactorController
    {
        public bool IsVetoed { get; private set; }

        public void Veto() => IsVetoed = true;
    }
}
