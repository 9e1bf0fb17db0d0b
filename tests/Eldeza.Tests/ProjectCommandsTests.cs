using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Project.Commands;
using Eldeza.ProjectExplorer.ViewModels.Commands;
using Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 116's project commands as the explorer's commands reach them, in the application lifetime the
/// start builds on the host stand-in, whose licence status is never AllRight.
/// </summary>
public sealed class ProjectCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_project_the_creator_makes_is_closed_by_the_close_handler_while_the_explorers_browse_command_stops_at_the_licence_gate()
    {
        using var application = new StartedApplication(_dataFolder);
        var projectManager = application.Services.ProjectManager;

        var created = await new Factory<INewProjectCreator>().Create(application.Lifetime).CreateProjectAsync(new ProjectConfiguration(false, _dataFolder, "Project1"));
        Assert.True(created.IsSuccess);
        Assert.True(projectManager.IsProjectOpen());

        Assert.False(new Factory<IBrowseProjectCommand>().Create(application.Lifetime).CanExecute(null));
        await new Factory<IProjectManagerCloseCommand>().Create(application.Lifetime).ExecuteCommandAsync();

        Assert.False(projectManager.IsProjectOpen());
    }

    public void Dispose()
    {
        StartedApplication.DeleteDataFolder(_dataFolder);
    }
}
