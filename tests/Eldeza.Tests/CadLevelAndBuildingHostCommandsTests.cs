/*
 * Checks that the host's command table holds the add-storey and add-building commands with their
 * modal types. It also checks that invoking each one with no project open only raises the mapper's
 * project-not-open warning. Notifications are caught through a lifetime that listens to them.
 * After each invocation the test awaits the next warning.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Notification;
using Prisarix.CadInterop.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using MapperStrings = Eldeza.CadCommands.Implementation.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadLevel.Commands's add-level and Eldeza.CadBuilding.Commands's add-building CAD commands on the host's command table, handed to it by Eldeza.CadCommands.Implementation's mapper.
/// </summary>
public sealed class CadLevelAndBuildingHostCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_host_holds_the_add_level_and_add_building_commands_and_refuses_them_with_no_project_open()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var lifetime = await application.ListenToNotifications();
        // The catcher comes from the listening lifetime, so it sees the warnings raised while that
        // lifetime lives.
        var notifications = new Factory<NotificationCatcher>().Create(lifetime);
        var host = application.Host;
        // The storey command is exclusive-mode and the building command is modal-and-non-modal.
        // Names are matched exactly, so the differing letter case must stand as it is.
        Assert.Equal((ModalCadCommandType.ExclusiveMode, ModalCadCommandType.ModalAndNonModalToExecute),
            (Assert.IsType<ModalCadCommand>(host.CadCommandManager.Commands.Single(c => c.Name == "Eldeza_AddStorey")).Type,
                Assert.IsType<ModalCadCommand>(host.CadCommandManager.Commands.Single(c => c.Name == "ELDEZA_ADD_BUILDING")).Type));

        foreach (var name in new[] { "Eldeza_AddStorey", "ELDEZA_ADD_BUILDING" })
        {
            // Each command is invoked in the "ELDEZA_COMMON" group on a newly opened drawing.
            host.CadCommandManager.Invoke("ELDEZA_COMMON", name, host.CreateEnvironment(), host.DocManager.Open("Drawing1.dwg"));
            // Waits for the next warning-level notification and requires the mapper's
            // project-not-open text.
            Assert.Equal(MapperStrings.ProjectNotOpenWarning, (await notifications.Next(n => n.Level == NotificationLevel.Warning)).Message);
        }
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
