using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadConnectionPoints.Commands.ViewModels;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ProductCategorization.Data;
using Prisarix.CadInterop.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using CommandStrings = Eldeza.CadConnectionPoints.Commands.Resources.Strings;
using MapperStrings = Eldeza.CadCommands.Implementation.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// 075's connection points command: the started application hands it to the host through 107's
/// mapper. 107's project half (and 164's view documents it needs) is not in the build, so the host
/// runs the mapper's "no project" placeholder in its place.
/// </summary>
public sealed class CadConnectionPointsCommandTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_started_application_hands_the_command_to_the_host_which_runs_it_with_no_project_as_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        var command = Assert.IsType<ModalCadCommand>(application.Host.CadCommandManager.Commands.Single(c => c.Name == "ELDEZA_CONVERT_CONNECTION_POINTS"));
        Assert.Equal(("ELDEZA_COMMON", CommandStrings.ConvertConnectionPoints, ModalCadCommandType.ModalProhibited), (command.Group, command.Description, command.Type));

        await using var lifetime = await application.ApplicationLifetime.CreateAsyncLifetime<IDllMainLifetimeTag>(
            ConstantList.Create<IRegistration>(new AsSelfSingletonRegistration<IDllMainLifetimeTag>(typeof(NotificationCatcher))));
        var notifications = new Factory<NotificationCatcher>().Create(lifetime);
        application.Host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_CONVERT_CONNECTION_POINTS", application.Host.CreateEnvironment(), application.Host.DocManager.Open("Drawing1.dwg"));

        var notification = await notifications.First.Task.WaitAsync(TimeSpan.FromSeconds(30));
        Assert.Equal((NotificationLevel.Warning, MapperStrings.ProjectNotOpenWarning), (notification.Level, notification.Message));
    }

    [Fact]
    public void A_sketch_row_starts_on_the_first_component_refuses_a_null_one_and_needs_one_to_choose_from()
    {
        var first = new CategorizedProduct(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())), "Project", "A");
        var row = new SketchToPointRowViewModel("Sketch1", new ProjectAndStandardProductCollection([first], [], null));

        Assert.Same(first, row.SelectedPoint);
        Assert.Throws<ArgumentNullException>(() => row.SelectedPoint = null!);
        Assert.Throws<InvalidOperationException>(() => new SketchToPointRowViewModel("Sketch1", new ProjectAndStandardProductCollection([], [], null)));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            Directory.Delete(_dataFolder, recursive: true);
        }
    }

    private sealed class NotificationCatcher : IConcurrentEventSubscriber<object, NotificationEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
    {
        public TaskCompletionSource<NotificationEventArgs> First { get; } = new();

        public Task OnRaise(EventPack<NotificationEventArgs> pack)
        {
            foreach (var message in pack)
            {
                First.TrySetResult(message.EventArgs);
            }

            return Task.CompletedTask;
        }
    }
}
