using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using HandlerStrings = Eldeza.JointElementsSelectionProfile.CommandHandlers.Resources.Strings;
using RoutingStrings = Eldeza.CadManualTraceRouting.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// 113's joint elements selection profile handlers answering through the project's command bus, and 196's manual trace
/// routing command getting past its first step (180's route trace information, which asks the profiles).
/// </summary>
public sealed class JointElementsSelectionProfileHandlersTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The project's schema has no facade derived from the profile base, so no profile type is determined: the bus answers
    /// the command (it no longer refuses it) with that error.
    /// </summary>
    [Fact]
    public async Task The_project_s_profiles_are_answered_through_the_bus_and_a_schema_without_a_profile_facade_gives_no_profile_type()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        var answer = await client.ExecuteCommandAsync(new GetJointElementsSelectionProfilesCommand()).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(answer.TryGetOutput(out var output));
        Assert.False(output.TryGetData(out _, out var errors));
        Assert.Equal([HandlerStrings.ProfileTypeNotDetermined], errors);
    }

    /// <summary>
    /// 180's route trace information now gets its profiles (the bus answered), so the command goes on: the systems always
    /// hold 180's "no system" entry, and with no trace product in the project the routing view model has none to offer,
    /// so the command ends with that warning before any window.
    /// </summary>
    [Fact]
    public async Task The_manual_trace_routing_command_gets_past_its_route_information_and_ends_with_no_matching_components()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        await using var listening = await application.ApplicationLifetime.CreateAsyncLifetime<IDllMainLifetimeTag>(
            ConstantList.Create<IRegistration>(new AsSelfSingletonRegistration<IDllMainLifetimeTag>(typeof(NotificationCatcher))));
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var (parameters, _) = CadProjectDemoInsertCommandTests.ViewAndComponent(application, project);

        await CadProjectDemoInsertCommandTests.Run(application, project, "ELDEZA_ADDTRACE", parameters);

        var notification = await notifications.First.Task.WaitAsync(TimeSpan.FromSeconds(30));
        Assert.Equal((NotificationLevel.Warning, RoutingStrings.NoMatchingComponentsToRouteTraceFound), (notification.Level, notification.Message));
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
