using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using RoutingStrings = Eldeza.CadManualTraceRouting.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadManualTraceRouting.Commands's manual trace routing command, typed on the host's command table in a view's drawing opened as the program opens
/// it, getting past its first step (Eldeza.CadTraceRouting.Common's route trace information, which asks Eldeza.JointElementsSelectionProfile.CommandHandlers for
/// the profiles).
/// </summary>
public sealed class JointElementsSelectionProfileHandlersTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Eldeza.CadTraceRouting.Common's route trace information gets its profiles (the bus answers), so the command goes on: the systems always
    /// hold Eldeza.CadTraceRouting.Common's "no system" entry, and with no trace product in the project the routing view model has none to offer,
    /// so the command ends with that warning before any window.
    /// </summary>
    [Fact]
    public async Task The_manual_trace_routing_command_gets_past_its_route_information_and_ends_with_no_matching_components()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        await using var listening = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_ADDTRACE", parameters.Document);

        await notifications.Next(n => (n.Level, n.Message) == (NotificationLevel.Warning,
            RoutingStrings.NoMatchingComponentsToRouteTraceFound));
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
