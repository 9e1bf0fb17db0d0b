/*
 * Opens a project lifetime that registers only its configuration and location, then sends a
 * commit-in-a-new-branch command with the message "First commit" and the branch "main". It checks
 * through a VCS read connection that a commit with that message was recorded.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.VCS;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.RepositoryCommands.VCS.Handlers: a VCS command sent through Eldeza.RepositoryCommands.Client.Implementation's command bus of an open project is answered by Eldeza.RepositoryCommands.VCS.Handlers's handler.
/// </summary>
public sealed class RepositoryCommandsVcsHandlersTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_commit_in_a_new_branch_command_records_the_project_s_first_commit_with_its_message()
    {
        using var application = new StartedApplication(_dataFolder);
        // The data folder must exist before the project lifetime is created over it.
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new CreateCommitInNewBranchCommand("First commit", "main")).WaitAsync(TimeSpan.FromSeconds(30));

        // An output means the handler took the command. Its value is not checked here.
        Assert.True(result.TryGetOutput(out _));
        using var vcs = new Factory<IConcurrentRepository>().Create(project).VCSReadConnection();
        // The check looks for a commit with the message among all commits; it does not require
        // that commit to be the only one.
        Assert.Contains(vcs.GetCommits().AsReadOnly(), commit => commit.Message == "First commit");
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
