using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Application;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.MenuCommands;
using IEditorUIContextMenu = Eldeza.CadPlatform.MenuCommands.IEditorUIContextMenu;
using Eldeza.Container.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 158's editor context menu, as 001's registrator hands it out in the application lifetime: the
/// open project's command builders fill it for the document's selection.
/// </summary>
public sealed class CadContextMenuTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_open_project_s_builders_fill_the_menu_for_the_selection_and_a_chosen_item_sends_its_command_with_its_parameters()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        Assert.True((await application.Services.ProjectManager.NewAsync(new ProjectConfiguration(false, _dataFolder, "Project1"))).IsSuccess);
        var document = application.Host.DocManager.Open("menu.dwg");
        var database = CadDatabase.Of(document.DatabaseId);
        var entity = new CadDbEntity();
        database.Get<DbBlockTableRecord>(database.Get<DbBlockTable>(database.BlockTableId).SpaceRecordId()).AppendEntity(entity);
        document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(entity.Id, [])]));
        var menu = Assert.Single(new Factory<IReadOnlyCollection<IEditorUIContextMenu>>().Create(application.Lifetime).OfType<ICommonContextMenu>());
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());

        var built = menu.GetMenuContextForActualSelectionSet(environment);
        menu.OnCommand(environment, built.Items[0].Index);

        Assert.Equal([(40001u, "Run"), (0u, "More")], built.Items.Select(i => (i.Index, i.Label)));
        Assert.Equal((40002u, "Again"), (built.Items[1].Popup!.Items[0].Index, built.Items[1].Popup!.Items[0].Label));
        Assert.Equal("_ELDEZA_TEST_COMMAND\n", application.Host.DocManager.SentStrings.Single().String);
        Assert.True(new Factory<IConcurrentMenuCommandParametersManager>().Create(application.Lifetime).TryPopParameters(out SelectionParameters? parameters));
        Assert.Equal(1, parameters.Count);
    }

    [Fact]
    public void Without_an_ordering_file_a_group_gathers_where_it_first_stands_and_the_file_s_order_and_groups_come_first_once_written()
    {
        using var application = new StartedApplication(_dataFolder);
        var settings = Directory.CreateDirectory(Path.Combine(new ApplicationInformation(_dataFolder).GetCommonSettingsFolder(), "settings")).FullName;
        var sorter = new Factory<IConcurrentMenuBuildersSorter>().Create(application.Lifetime);
        var builders = new[] { new GroupedBuilder("A", "g"), new Builder("B"), new GroupedBuilder("C", "g") }.ToDictionary(b => b.Name, b => (ICommandBuilder)b);

        Assert.Equal(["A g", "C g", "B "], sorter.Sort(builders).Select(b => b.Builder.Name + " " + b.Group));
        File.WriteAllText(Path.Combine(settings, "CadContextMenuOrder.xml"), "<Items><Item>B</Item><Group Name=\"h\"><Item>A</Item><Item>Gone</Item></Group></Items>");
        Assert.Equal(["B ", "A h", "C g"], sorter.Sort(builders).Select(b => b.Builder.Name + " " + b.Group));
        Assert.Contains("<Item>C</Item>", File.ReadAllText(Path.Combine(settings, "CadContextMenuOrder.xml")));
    }

    public void Dispose()
    {
        StartedApplication.DeleteDataFolder(_dataFolder);
    }

    private record Builder(string Name) : ICommandBuilder
    {
        public IEnumerable<MenuCommand> GetSupportedContextMenuCommands(ConstantList<ObjectSelectionItem> objectSelectionItems, MenuCommandDocumentParameters parameters) => [];
    }

    private sealed record GroupedBuilder(string Name, string Group) : Builder(Name), IGroupedCommandBuilder;
}

/// <summary>
/// A project's menu command builder, as the plug-in's builders declare themselves.
/// </summary>
[MenuCommandBuilder]
internal sealed class SelectionCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    public override string Name => "ELDEZA_TEST_MENU";

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(SelectedCadObjectsCollection objects)
    {
        yield return new MenuCommand("ELDEZA_TEST_COMMAND", "Run", null, new SelectionParameters(objects.CadDbObjects.Count()));
        yield return new MenuCommand("ELDEZA_TEST_COMMAND", "Again", "More");
    }
}

internal sealed record SelectionParameters(int Count) : IMenuCommandParameters;
