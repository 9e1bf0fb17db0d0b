using System;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadExportToDwg.Commands;
using Eldeza.CadExportToDwg.Commands.ClipViewReferences;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.CadViewDocuments;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using Xunit;
using Strings = Eldeza.CadExportToDwg.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadExportToDwg.Commands's export of a product view to DWG: the command itself is not in the build (README), so the part that is, the
/// report of the problems an export met, is followed: the target view's clip references look their source blocks up
/// in the blocks exported beforehand (a source whose export failed was reported when it failed, one the export data
/// holds nothing for is reported here), and the report publisher of the started application shows the problems as
/// one warning, its records in a fixed order, names in natural order. Eldeza.CadExportToDwg.Commands's export table template command reaches the
/// host's command table when a project opens, and warns when no table profile was chosen from the menu; so does its
/// export parametric graphic command, which warns when the drawing is no view's and when the view chosen from the menu
/// has no parametric graphic.
/// </summary>
public sealed class ExportViewToDwgCommandTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Clip_sources_missing_from_the_export_data_and_failed_sources_are_published_as_one_warning()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var lifetime = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(lifetime);
        var collector = new ExportToDwgReportCollector();
        ViewId exported = NewViewId(), failed = NewViewId(), withoutData = NewViewId();
        var block = new ClipSourceBlock(new ObjectId(CadDatabaseId.New(), 7), PositiveScalar.MinValue);
        var provider = new PreExportedClipSourceBlockProvider(
            new[] { block }.ToConstantDictionary(_ => exported), new[] { failed }.ToConstantSet(), collector);
        collector.SourceViewExportFailed("View 10");
        collector.SourceViewExportFailed("View 2");

        Assert.True(provider.TryGetSourceBlock(null!, null!, exported, out var found));
        Assert.Equal(block, found);
        Assert.False(provider.TryGetSourceBlock(null!, null!, failed, out _));
        Assert.False(provider.TryGetSourceBlock(null!, null!, withoutData, out _));
        collector.UnavailableTableWasMet(PlacedTableUnavailableReason.ProfileNotFound, "Schedule");
        new Factory<IConcurrentExportToDwgReportPublisher>().Create(application.Lifetime).PublishIfHasProblems(collector.CreateReport());

        var notification = await notifications.Next();
        Assert.Equal(NotificationLevel.Warning, notification.Level);
        Assert.Equal(string.Join(Environment.NewLine,
            Strings.ExportToDwgReportHeader,
            $"- {Strings.ClipReferencesWithoutSourceViewData}: 1",
            $"- {Strings.SourceViewsNotExported}: View 2; View 10",
            $"- {Strings.TableProfileNotFound}: Schedule"), notification.Message);
    }

    [Fact]
    public async Task The_export_table_template_command_run_from_the_host_s_command_table_with_no_profile_chosen_warns()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        await using var lifetime = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(lifetime);
        var host = application.Host;

        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_EXPORT_TABLE_TEMPLATE_TO_DWG", host.CreateEnvironment(), host.DocManager.Open("Drawing1.dwg"));

        var notification = await notifications.Next();
        Assert.Equal((NotificationLevel.Warning, Strings.NoTableViewProfileSelected), (notification.Level, notification.Message));
    }

    [Fact]
    public async Task The_export_parametric_graphic_command_run_from_the_host_s_command_table_warns_on_a_drawing_of_no_view_and_on_a_view_with_no_graphic()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        await using var lifetime = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(lifetime);
        var host = application.Host;
        var drawing = host.DocManager.Open("Drawing1.dwg");

        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_EXPORT_PARAMETRIC_GRAPHIC_TO_DWG", host.CreateEnvironment(), drawing);
        new Factory<IConcurrentMenuCommandParametersManager>().Create(application.Lifetime).PushParameters(new ExportToDwgMenuCommandParameters(NewViewId(), null!));
        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_EXPORT_PARAMETRIC_GRAPHIC_TO_DWG", host.CreateEnvironment(), drawing);

        var first = await notifications.Next();
        var second = await notifications.Next();
        // The two runs answer on their own threads, so their warnings may come in either order.
        Assert.Equal(new[] { (NotificationLevel.Warning, Strings.CommandIsNotApplicable), (NotificationLevel.Warning, Strings.ViewInfoNotFoundDuringExportingToDwg) }
            .OrderBy(n => n.Item2), new[] { (first.Level, first.Message), (second.Level, second.Message) }.OrderBy(n => n.Item2));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static ViewId NewViewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
}
