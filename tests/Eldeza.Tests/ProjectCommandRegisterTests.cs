using System;
using System.IO;
using System.Threading.Channels;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using MapperStrings = Eldeza.CadCommands.Implementation.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// A project command on the host's command table (107's mapper): with no project open the host runs the mapper's
/// placeholder, which refuses it with a warning; an open project's command register swaps the project's command in
/// and puts the placeholder back when the project closes. (123's and 135's document commands are not on the table
/// yet; the test project's command stands for them.)
/// </summary>
public sealed class ProjectCommandRegisterTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_host_refuses_a_project_command_with_no_project_and_runs_the_project_s_own_while_one_is_open()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var lifetime = await application.ApplicationLifetime.CreateAsyncLifetime<IDllMainLifetimeTag>(
            ConstantList.Create<IRegistration>(new AsSelfSingletonRegistration<IDllMainLifetimeTag>(typeof(NotificationCatcher))));
        var notifications = new Factory<NotificationCatcher>().Create(lifetime).Messages.Reader;
        var host = application.Host;
        void Run() => host.CadCommandManager.Invoke(TestProjectCommand.Group, TestProjectCommand.Name, host.CreateEnvironment(), host.DocManager.Open("Drawing1.dwg"));

        Run();
        Assert.Equal(MapperStrings.ProjectNotOpenWarning, (await notifications.ReadAsync().AsTask().WaitAsync(TimeSpan.FromSeconds(30))).Message);

        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using (await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation))))
        {
            Run();
        }

        Run();
        Assert.Equal(MapperStrings.ProjectNotOpenWarning, (await notifications.ReadAsync().AsTask().WaitAsync(TimeSpan.FromSeconds(30))).Message);
        Assert.False(notifications.TryRead(out _));
    }

    [Fact]
    public async Task An_open_project_s_document_command_is_refused_on_a_drawing_that_is_no_project_view()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var lifetime = await application.ApplicationLifetime.CreateAsyncLifetime<IDllMainLifetimeTag>(
            ConstantList.Create<IRegistration>(new AsSelfSingletonRegistration<IDllMainLifetimeTag>(typeof(NotificationCatcher))));
        var notifications = new Factory<NotificationCatcher>().Create(lifetime).Messages.Reader;
        await using var project = await application.OpenProject(_dataFolder);

        application.Host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_CONVERT_CONNECTION_POINTS", application.Host.CreateEnvironment(), application.Host.DocManager.Open("Drawing1.dwg"));

        Assert.Equal(MapperStrings.ProjectDocumentNotOpenWarning, (await notifications.ReadAsync().AsTask().WaitAsync(TimeSpan.FromSeconds(30))).Message);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private sealed class NotificationCatcher : IConcurrentEventSubscriber<object, NotificationEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
    {
        public Channel<NotificationEventArgs> Messages { get; } = Channel.CreateUnbounded<NotificationEventArgs>();

        public Task OnRaise(EventPack<NotificationEventArgs> pack)
        {
            // Only warnings: opening a project on this machine also reports the missing program repository folder as an error.
            foreach (var message in pack)
            {
                if (message.EventArgs.Level == NotificationLevel.Warning)
                {
                    Messages.Writer.TryWrite(message.EventArgs);
                }
            }

            return Task.CompletedTask;
        }
    }
}
