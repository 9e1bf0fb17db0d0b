using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadProjectDemo.Commands;
using Eldeza.CadProjectDemo.Commands.Ifc;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcImport.Primitives;
using Eldeza.ImportToProject.Visualization;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using DemoStrings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's IFC import and update commands on the host's command table (Eldeza.CadCommands.Implementation's mapper), resolved in the open project with
/// their importer, updater, file data extractor, parameters selector and path validator; and the path validator's
/// rules, which Eldeza.ImportToProject.Visualization's update window and the updater read. The import and update past their refusals open a file
/// dialog and WPF windows (followed through their code: they do not load here).
/// </summary>
public sealed class CadProjectDemoCommandsPartETests : IDisposable
{
    private const string Group = "ELDEZA_COMMON";

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_IFC_import_run_on_a_drawing_that_is_no_project_view_and_given_no_target_reports_it_found_no_component()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        await using var listening = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var host = application.Host;

        host.CadCommandManager.Invoke(Group, CadCommandNames.ImportModelFromIFC, host.CreateEnvironment(), host.DocManager.Open("Drawing1.dwg"));

        var notification = await notifications.Next();
        Assert.Equal((NotificationLevel.Information, DemoStrings.ComponentInfoNotFoundDuringImportingFromIFC), (notification.Level, notification.Message));
    }

    /// <summary>
    /// The menu's target is taken as given; it is refused (a warning) when it aggregates no imported IFC model. With no
    /// target and no project view the command finds no product at all (an information).
    /// </summary>
    [Fact]
    public async Task The_IFC_update_wants_a_product_aggregating_an_imported_IFC_model()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Listening once the view's drawing is open: opening it warns that the line types file (an installed one) is missing.
        var (parameters, component) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        await using var listening = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var host = application.Host;

        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new UpdateFromIfcCadCommandParameters(component));
        host.CadCommandManager.Invoke(Group, CadCommandNames.UpdateModelFromIFC, host.CreateEnvironment(), parameters.Document);
        var notAggregating = await notifications.Next();
        host.CadCommandManager.Invoke(Group, CadCommandNames.UpdateModelFromIFC, host.CreateEnvironment(), host.DocManager.Open("Drawing1.dwg"));
        var noProduct = await notifications.Next();

        Assert.Equal((NotificationLevel.Warning, DemoStrings.ComponentInfoNotFoundDuringUpdatingIfcModel), (notAggregating.Level, notAggregating.Message));
        Assert.Equal((NotificationLevel.Information, DemoStrings.ComponentInfoNotFoundDuringUpdatingIfcModel), (noProduct.Level, noProduct.Message));
        Assert.True(host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task The_IFC_path_validator_finds_a_readable_file_a_missing_one_and_a_path_too_long()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var validator = new Factory<IIfcFilePathValidator>().Create(project);
        var existing = Path.Combine(_dataFolder, "model.ifc");
        File.WriteAllText(existing, "ISO-10303-21;");

        Assert.Equal(IfcFileStatus.Ok, validator.Validate(PathOf(existing)));
        Assert.Equal(IfcFileStatus.FileNotFound, validator.Validate(PathOf(Path.Combine(_dataFolder, "other.ifc"))));
        Assert.Equal(IfcFileStatus.PathTooLong, validator.Validate(PathOf(Path.Combine(_dataFolder, new string('a', 300), "model.ifc"))));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static IfcModelFilePath PathOf(string path)
    {
        Assert.True(IfcModelFilePath.TryCreate(path, out var filePath));
        return filePath;
    }
}
