/*
 * Tests the rules behind the second half of the demo commands. They check that the place stamp
 * command is registered on the host's command table, that a record of an imported IFC model is
 * kept across a reopened project or, when its folder cannot be made, for as long as the project is
 * open, that the table reference placement commands build an insert command, and how the leader
 * template dialog sorts its items, picks one first and reacts to clicks. The tests that start the
 * application share this instance's temporary folder; NewViewId and Item make fresh ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadProjectDemo.Commands.Ifc;
using Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog;
using Eldeza.CadProjectDemo.Commands.Tables;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Tables;
using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.CadInterop.Commands;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using DemoStrings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's second half (Layers, Tables, Leaders, ViewReferences, ...): the rules its commands rest on.
/// </summary>
public sealed class CadProjectDemoCommandsPartBTests : IDisposable
{
    /// <summary>
    /// A new instance per test gives each test its own folder, which Dispose removes.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void The_started_application_hands_the_place_stamp_command_to_the_host_s_command_table_with_its_description()
    {
        using var application = new StartedApplication(_dataFolder);

        // Single fails if the name is missing or registered more than once, and IsType fails
        // unless the command is modal.
        var command = Assert.IsType<ModalCadCommand>(application.Host.CadCommandManager.Commands.Single(c => c.Name == "ELDEZA_PLACE_STAMP"));

        // One tuple compare checks the group, the resource description and the keyboard type
        // together.
        Assert.Equal(("ELDEZA_COMMON", DemoStrings.PlaceStamp, ModalCadCommandType.ByKeyboard), (command.Group, command.Description, command.Type));
    }

    [Fact]
    public async Task An_imported_IFC_model_s_record_is_kept_in_the_project_folder_and_read_back_when_the_project_opens_again()
    {
        using var application = new StartedApplication(_dataFolder);
        // TryCreate only has to accept the path: no file is written there, and the record just
        // carries the path.
        Assert.True(IfcModelFilePath.TryCreate(Path.Combine(_dataFolder, "Model.ifc"), out var path));
        // A fresh IfcGuid makes sure no earlier record can share the project id that the lookup
        // uses.
        var info = new IfcModelInfo(new ImportedIfcProjectId(IfcGuid.NewIfcGuid()), path, new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc),
            Optional<ProductId>.None, ConstantSet.Create("IfcWall"));

        // The first project is disposed before the reopen, so the record read back has to come
        // from the project folder, not from the first project's memory.
        await using (var project = await application.OpenProject(_dataFolder))
        {
            new Factory<IConcurrentIfcModelInfoStorage>().Create(project).AddOrUpdateModelInfo(info);
        }

        await using var reopened = await application.OpenProject(_dataFolder);
        // A new storage is resolved from the reopened project, and the record is looked up by its
        // IFC project id.
        Assert.True(new Factory<IConcurrentIfcModelInfoStorage>().Create(reopened).TryGetModelInfoByProjectId(info.IfcProjectId, out var read));
        // The whole record has to compare equal, so the path, the time, the empty product and the
        // set of type names must all come back unchanged.
        Assert.Equal(info, read);
    }

    [Fact]
    public async Task Where_the_IFC_model_records_folder_cannot_be_made_the_records_are_still_kept_while_the_project_is_open()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        // A plain file named "Ifc" sits where a directory of that name would go, so the directory
        // cannot be created; the test expects storage to keep working anyway.
        File.WriteAllText(Path.Combine(_dataFolder, "Ifc"), "");
        Assert.True(IfcModelFilePath.TryCreate(Path.Combine(_dataFolder, "Model.ifc"), out var path));
        var info = new IfcModelInfo(new ImportedIfcProjectId(IfcGuid.NewIfcGuid()), path, new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc),
            Optional<ProductId>.None, ConstantSet.Create("IfcWall"));
        await using var project = await application.OpenProject(_dataFolder);

        var storage = new Factory<IConcurrentIfcModelInfoStorage>().Create(project);
        storage.AddOrUpdateModelInfo(info);

        // The read uses the same storage instance while the project is still open; this test does
        // not reopen the project.
        Assert.True(storage.TryGetModelInfoByProjectId(info.IfcProjectId, out var read));
        Assert.Equal(info, read);
    }

    [Fact]
    public async Task The_add_table_reference_command_s_placement_commands_made_for_a_source_view_insert_it_on_the_picked_sheet()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (source, sheet) = (NewViewId(), NewViewId());
        // A transformation at the origin with unit axes; the test only checks that it is carried
        // through unchanged.
        var at = new TransformationMatrix(Position3D.Zero, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

        // The outer factory comes from the project and gives a factory of placement commands; the
        // inner Create binds that to the project and the source view.
        var commands = new Factory<IFactory<ViewId, ITableReferencePlacementCommands>>().Create(project).Create(project, source);

        var insert = Assert.IsType<InsertTableReferenceCommand>(commands.CreateInsertCommand(sheet, at));
        // The source view comes from when the commands were made, and the sheet and transformation
        // come from the CreateInsertCommand call.
        Assert.Equal((source, sheet, at), (insert.SourceViewId, insert.TargetViewId, insert.Transformation));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A new model Guid and a new object Guid make every view id different.
    /// </summary>
    private static ViewId NewViewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
    [Fact]
    public void Leader_templates_free_on_the_view_come_first_numbers_in_names_by_value_and_the_dialog_preselects_the_first_free_one()
    {
        // Two free items whose names differ in case and carry the numbers 10 and 2, and one item
        // in use.
        var items = new List<LeaderTemplateDialogItem> { Item("Text_10.cnw", false), Item("Used.cnw", true), Item("text_2.cnw", false) };

        // Compared as text, "Text_10" would sort before "text_2"; by value 2 comes before 10, and
        // the item in use goes last.
        items.Sort(new LeaderTemplateDialogItemComparer());
        // The dialog is built on the sorted list, so its first free item is items[0].
        var dialog = new Dialog(items);
        // When every item is in use, nothing is selected first and IsEveryItemInUse is true.
        var allInUse = new Dialog([Item("A", true), Item("B", true)]);

        Assert.Equal(["text_2.cnw", "Text_10.cnw", "Used.cnw"], items.Select(item => item.Name));
        Assert.Equal((items[0], false), (dialog.SelectedItem, dialog.IsEveryItemInUse));
        Assert.Equal((null, true), (allInUse.SelectedItem, allInUse.IsEveryItemInUse));
    }

    [Fact]
    public void A_clicked_item_is_selected_and_closes_the_dialog_a_click_on_anything_else_changes_nothing()
    {
        var items = new List<LeaderTemplateDialogItem> { Item("A", false), Item("B", true) };
        var dialog = new Dialog(items);
        var closed = 0;
        // Each raise of ItemSelected counts as the dialog closing.
        dialog.ItemSelected += () => closed++;

        // A parameter that is not an item leaves the first selection in place and does not raise
        // the event.
        dialog.ItemClickedCommand.Execute("not an item");
        Assert.Equal((items[0], 0), (dialog.SelectedItem, closed));

        // B is in use, yet clicking it still selects it and raises ItemSelected once.
        dialog.ItemClickedCommand.Execute(items[1]);
        Assert.Equal((items[1], 1), (dialog.SelectedItem, closed));
    }

    /// <summary>
    /// Each item gets a new view id and an empty list of matching leader templates.
    /// </summary>
    private static LeaderTemplateDialogItem Item(string name, bool inUse) =>
        new(name, NewViewId(), inUse, ConstantList<Eldeza.Editor.Basic.Events.Leaders.InstanceMatchingLeaderTemplate>.Empty);

    /// <summary>
    /// The dialog's view model with its two texts, as the leader template selection dialog's.
    /// </summary>
    private sealed class Dialog(List<LeaderTemplateDialogItem> items) : AddingLeaderByTemplateQueryDialogViewModel<LeaderTemplateDialogItem>(items)
    {
        public override string WindowTitle => "Select";

        public override string AllAreInUseText => "All in use";
    }
}
