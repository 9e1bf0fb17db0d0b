/*
 * Covers project creation next to the explorer's project commands. The first test finds the new,
 * open and close commands refused at start. It then creates a project directly with the
 * container's creator, waits until close becomes available and closes through the close handler.
 * The second test gives the creator a server client that throws on every call. It checks that the
 * failure carries the exception's text and that no project is open.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Collaboration.Server.Shared;
using Eldeza.CollaborationClient;
using Eldeza.Container.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Project.Commands;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Project.Commands's project commands below the explorer's commands, in the application lifetime the start
/// builds on the host stand-in, whose licence status is never AllRight.
/// </summary>
public sealed class ProjectCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_explorers_new_and_open_commands_stop_at_the_licence_gate_and_a_project_the_creator_makes_the_close_handler_closes()
    {
        using var application = new StartedApplication(_dataFolder);
        var projectManager = application.Services.ProjectManager;
        // The holder is resolved from the application lifetime, before any project exists.
        var commands = new Factory<IConcurrentProjectCommandsHolder>().Create(application.Lifetime);
        Assert.False(commands.NewProjectCommand.CanExecute(null));
        Assert.False(commands.OpenProjectCommand.CanExecute(null));
        Assert.False(commands.CloseProjectCommand.CanExecute(null));

        // Created through the creator itself, since the commands above refuse to run.
        var created = await new Factory<INewProjectCreator>().Create(application.Lifetime).CreateProjectAsync(new ProjectConfiguration(false, _dataFolder, "Project1"));
        Assert.True(created.IsSuccess);
        // CanExecute turns true once the project is open, which this poll waits for.
        await Poll.Whether(() => commands.CloseProjectCommand.CanExecute(null));

        Assert.True(commands.CloseProjectCommand.CanExecute(null));
        await new Factory<IProjectManagerCloseCommand>().Create(application.Lifetime).ExecuteCommandAsync();
        Assert.False(projectManager.IsProjectOpen());
    }

    [Fact]
    public async Task A_remote_project_the_server_refuses_fails_the_creation_with_the_servers_text_and_no_local_project_opens()
    {
        using var application = new StartedApplication(_dataFolder);
        // A collaboration configuration, so creation goes to the server client; the URL only
        // reaches RefusingServer, which ignores it.
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1", collaborationProjectConfiguration: new CollaborationProjectConfiguration(true, "http://localhost:1", "Project1"));

        var result = await new NewProjectCreator(application.Services.ProjectManager, new RefusingServer()).CreateProjectAsync(configuration);

        Assert.False(result.IsSuccess);
        // This is the server's text as thrown: the project name "Project1" followed by " exists".
        Assert.Equal("Project1 exists", result.GetErrorMessage());
        Assert.False(application.Services.ProjectManager.IsProjectOpen());
    }

    public void Dispose()
    {
        StartedApplication.DeleteDataFolder(_dataFolder);
    }

    /// <summary>
    /// Each call throws ServerApiException, with a text built from the project name or a fixed one.
    /// </summary>
    private sealed class RefusingServer : ICollaborationProjectClient
    {
        public Task CreateProjectAsync(string serverUrl, string projectName, CancellationToken cancellationToken) =>
            throw new ServerApiException(projectName + " exists");

        public Task<System.Collections.Generic.IReadOnlyList<string>> GetProjectsAsync(string serverUrl, CancellationToken cancellationToken) =>
            throw new ServerApiException("no projects");
    }
}
