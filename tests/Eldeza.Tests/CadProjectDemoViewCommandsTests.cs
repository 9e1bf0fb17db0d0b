using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using CommandStrings = Eldeza.CadCommands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's commands typed on the host's command table in a view's drawing opened as the program opens it: Eldeza.CadCommands.Implementation's register
/// asks the command with the view's product its parameters provider gives before running it, and the clip reference's point removal refuses a space view with its
/// validator's warning (it wants a documentation sheet). Past the validator the removal asks for a clip reference and a
/// point on the sheet.
/// </summary>
public sealed class CadProjectDemoViewCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Removing_a_clip_reference_point_in_a_space_view_is_refused_as_it_wants_a_documentation_sheet()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        await using var listening = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_REMOVE_POINT_FROM_VIEW_CLIP_REFERENCE", parameters.Document);

        await notifications.Next(n => (n.Level, n.Message) == (NotificationLevel.Warning,
            CommandStrings.OnlyDocumentationSheetsSupports));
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
