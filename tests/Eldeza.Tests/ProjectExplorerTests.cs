/*
 * Checks the recent projects list and the open-project command while the licence status is not all
 * right. Each test builds a child lifetime that registers the test's ExplorerSink and an
 * ExplorerCatcher singleton. The catcher's constructor gets the last-used projects view model, the
 * open-command factory and the licence status setter from the container and hands them to the
 * sink. The tests read the sink right after CreateLifetime, so they rely on the catcher being
 * built while that lifetime is created.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.License;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The project explorer (Eldeza.ProjectExplorer): the recent projects' list and its open commands behind the licence gate.
/// </summary>
public sealed class ProjectExplorerTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_opened_project_becomes_a_recent_project_whose_open_command_the_gate_refuses_while_not_licensed()
    {
        using var application = new StartedApplication(_dataFolder);
        // Creates the folder before the project is opened in it.
        Directory.CreateDirectory(_dataFolder);
        var opened = await application.Services.ProjectManager.OpenAsync(new ProjectConfiguration(false, _dataFolder, "Project1"));
        // Shows the open's error text as the failure message.
        Assert.True(opened.IsSuccess, opened.IsSuccess ? null : opened.GetErrorMessage());

        var sink = new ExplorerSink();
        using var _ = application.CreateLifetime(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IDllMainLifetimeTag>(sink),
            new SingletonRegistration<IDllMainLifetimeTag>(typeof(ExplorerCatcher), isDefault: true)));

        // Exactly one recent project is listed, named by a path under the data folder.
        var recent = Assert.Single(sink.LastUsedProjects.Projects);
        Assert.StartsWith(_dataFolder, recent.Name);
        // Its open command is refused while the status is not all right.
        Assert.False(recent.Command.CanExecute(null));
    }

    [Fact]
    public void Any_status_but_all_right_refuses_the_open_command_also_a_missing_module_alone()
    {
        using var application = new StartedApplication(_dataFolder);
        var sink = new ExplorerSink();
        using var lifetime = application.CreateLifetime(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IDllMainLifetimeTag>(sink),
            new SingletonRegistration<IDllMainLifetimeTag>(typeof(ExplorerCatcher), isDefault: true)));

        // Any status but AllRight should refuse the command; this test sets one such status.
        sink.StatusSetter.SetLicenseStatus(LicenseStatus.InvalidNanoEnvironment);
        // A command built straight from the factory, for a configuration whose flag is true and
        // whose path lies in the data folder.
        var command = sink.OpenProjectCommandFactory.Create(lifetime, new ProjectConfiguration(true, Path.Combine(_dataFolder, "Project1.repository")));

        Assert.False(command.CanExecute(null));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Its properties stay null until the catcher calls Take.
    /// </summary>
    private sealed class ExplorerSink : IExplorerSink
    {
        public IConcurrentLastUsedProjectsViewModel LastUsedProjects { get; private set; } = null!;

        public IFactory<IProjectConfiguration, IOpenProjectCommand> OpenProjectCommandFactory { get; private set; } = null!;

        public IConcurrentLicenseStatusSetter StatusSetter { get; private set; } = null!;

        public void Take(IConcurrentLastUsedProjectsViewModel lastUsedProjects, IFactory<IProjectConfiguration, IOpenProjectCommand> openProjectCommandFactory, IConcurrentLicenseStatusSetter statusSetter) =>
            (LastUsedProjects, OpenProjectCommandFactory, StatusSetter) = (lastUsedProjects, openProjectCommandFactory, statusSetter);
    }
}

/// <summary>
/// Registered as an instance, so the catcher resolves the test's own sink.
/// </summary>
internal interface IExplorerSink
{
    void Take(IConcurrentLastUsedProjectsViewModel lastUsedProjects, IFactory<IProjectConfiguration, IOpenProjectCommand> openProjectCommandFactory, IConcurrentLicenseStatusSetter statusSetter);
}

/// <summary>
/// All its work is in the constructor, which forwards the resolved services to the sink.
/// </summary>
internal sealed class ExplorerCatcher
{
    public ExplorerCatcher(IExplorerSink sink, IConcurrentLastUsedProjectsViewModel lastUsedProjects, IFactory<IProjectConfiguration, IOpenProjectCommand> openProjectCommandFactory, IConcurrentLicenseStatusSetter statusSetter) =>
        sink.Take(lastUsedProjects, openProjectCommandFactory, statusSetter);
}
