/*
 * Tests drive the editor context menu and its builder sorter against a started application with an
 * opened project. The first test selects one drawn instance and builds the menu for that
 * selection. It then picks a layer from the set-layer popup and follows the command string the
 * host receives until the repository records the layer for that instance. The second test orders
 * the project's command builders with the application's sorter, first with no ordering file and
 * then after one is written, and reads back the file the sort rewrites. Layers turns a view's
 * user-defined layer facades into (instance, layer name) pairs for polling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Application;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.MenuCommands;
using IEditorUIContextMenu = Eldeza.CadPlatform.MenuCommands.IEditorUIContextMenu;
using Eldeza.CadProjectDemo.Commands.Layers;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using DemoStrings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadContextMenu's editor context menu, as Eldeza.CadPlatform's registrator hands it out in the application lifetime: the open project's
/// command builders (Eldeza.CadProjectDemo.Commands's) fill the host's menu for the document's selection, a chosen item sends its command with its
/// parameters, and the host runs it on the drawing; the menu's order is the project's builders as Eldeza.Sorter's ordering file sorts them.
/// </summary>
public sealed class CadContextMenuTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance of the class for every test, so each test gets its own folder,
    /// and Dispose removes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_project_s_builders_offer_the_drawing_s_layers_for_a_selected_instance_and_the_chosen_one_is_set_on_the_instance_by_the_command_the_host_is_sent()
    {
        // The project is opened in the same data folder as the application. Because it is declared
        // later, it is disposed before the application.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Helpers from the insert command tests open a view and place a component, giving the
        // instance and the id of its entity in the drawing.
        var (parameters, component) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        var (instance, entityId) = CadProjectDemoInsertCommandTests.PlaceAndDraw(application, project, parameters, component);
        // The menu takes an environment made by the application lifetime's factory from the host's
        // raw environment, not the raw one itself.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        var database = CadDatabase.Of(parameters.Document.Database.Id);
        // "Ducts" is added to the drawing's layer table so there is a known name to pick from the
        // popup.
        database.Get<DbLayerTable>(database.LayerTableId).Add(new DbLayerTableRecord("Ducts"));
        // The menu is built for the document's current selection, so this set holding only the
        // drawn entity is what the builders see.
        parameters.Document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(entityId, [])]));
        // Exactly one of the registered editor menus must be a common context menu; Assert.Single
        // fails otherwise.
        var menu = Assert.Single(new Factory<IReadOnlyCollection<IEditorUIContextMenu>>().Create(application.Lifetime).OfType<ICommonContextMenu>());

        // The built context carries the items. A chosen item is sent back by its Index, not by its
        // label.
        var built = menu.GetMenuContextForActualSelectionSet(environment);
        // The set-layer item must carry a popup. If it has none, the null-forgiving access throws
        // and fails the test.
        var layers = Assert.Single(built.Items, item => item.Label == DemoStrings.SetLayer).Popup!.Items;
        menu.OnCommand(environment, Assert.Single(layers, item => item.Label == "Ducts").Index);

        var drawingLayers = parameters.Document.Database.GetAvailableLayersNames(application.Host.OpenCadObjectService).AsEnumerable();
        // Both lists are sorted before comparing, so the popup must hold exactly the drawing's
        // layer names, in any order.
        Assert.Equal(drawingLayers.Order(), layers.Select(item => item.Label!).Order());
        // The last string sent to the document manager is the command line, with a leading
        // underscore and a newline as if typed.
        var sent = application.Host.DocManager.SentStrings[^1].String;
        Assert.Equal("_ELDEZA_SET_LAYER\n", sent);

        // The host runs the command line it was sent on the drawing; the command takes the item's parameters and sends the
        // layer through the command bus.
        CadProjectDemoInsertCommandTests.TypeOnHost(application, sent.Trim('_', '\n'), parameters.Document);
        // The command bus applies the layer asynchronously, so the test polls. The pattern [var
        // set] requires exactly one assignment, and it must pair this instance with "Ducts".
        var repository = new Factory<IConcurrentRepository>().Create(project);
        await Poll.Until(() => Layers(repository, parameters.ViewId) is [var set] && set == (instance.AsUntyped(), "Ducts"));

        // Close must report success, so the drawing is released before the project and application
        // are disposed.
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task Without_an_ordering_file_the_project_s_grouped_builders_gather_where_their_group_first_stands_and_the_file_s_order_and_groups_come_first_once_written()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The ordering file sits in a "settings" folder under the common settings folder of this
        // test's data folder. The folder is created so the file can be written later.
        var settings = Directory.CreateDirectory(Path.Combine(new ApplicationInformation(_dataFolder).GetCommonSettingsFolder(), "settings")).FullName;
        var orderingFile = Path.Combine(settings, "CadContextMenuOrder.xml");
        // The project's builders by name: the view template assignment builders' three groups stand apart in that order.
        var builders = new Factory<IReadOnlyList<ICommandBuilder>>().Create(project).OrderBy(b => b.Name, StringComparer.Ordinal).ToDictionary(b => b.Name);
        // The sorter comes from the application lifetime, while the builders come from the
        // project.
        var sorter = new Factory<IConcurrentMenuBuildersSorter>().Create(application.Lifetime);

        // Each sorted entry is flattened to "name group". An ungrouped builder contributes no
        // group text, so its string ends in the separating space.
        var sorted = sorter.Sort(builders).Select(b => b.Builder.Name + " " + b.Group).ToArray();
        // The ungrouped builders come out in the ordinal name order they were handed in.
        Assert.Equal(builders.Keys.Where(name => builders[name] is not IGroupedCommandBuilder).Select(name => name + " "), sorted.Where(b => b.EndsWith(' ')));
        // After the leading ungrouped run come the three view-template groups, each pair kept
        // together. The groups follow the order of their first members: ordinally,
        // AssignGraphicSymbol… precedes AssignLeadersAndGraphic… ("And" before "By"), which
        // precedes AssignLeadersBy…. Each DoNot… builder would sort later on its own but is
        // gathered into its group.
        Assert.Equal(
        [
            "AssignGraphicSymbolByViewTemplateCadCommandBuilder GraphicSymbolsAssignmentByViewTemplate",
            "DoNotAssignGraphicSymbolByViewTemplateCadCommandBuilder GraphicSymbolsAssignmentByViewTemplate",
            "AssignLeadersAndGraphicSymbolByViewTemplateCadCommandBuilder LeadersAndGraphicSymbolsAssignmentByViewTemplate",
            "DoNotAssignLeadersAndGraphicSymbolByViewTemplateCadCommandBuilder LeadersAndGraphicSymbolsAssignmentByViewTemplate",
            "AssignLeadersByViewTemplateCadCommandBuilder LeadersAssignmentByViewTemplate",
            "DoNotAssignLeadersByViewTemplateCadCommandBuilder LeadersAssignmentByViewTemplate",
        ], sorted.SkipWhile(b => b.EndsWith(' ')).Take(6));

        // The file names one ungrouped item, then a group "h" holding an existing builder and the
        // unknown name "Gone".
        File.WriteAllText(orderingFile, "<Items><Item>SetProductInstancesLayerCadCommandBuilder</Item><Group Name=\"h\">" +
            "<Item>DoNotAssignLeadersByViewTemplateCadCommandBuilder</Item><Item>Gone</Item></Group></Items>");
        // Once the file exists its order leads. DoNotAssignLeaders… leaves its pair and moves into
        // group "h", second overall.
        Assert.Equal(["SetProductInstancesLayerCadCommandBuilder ", "DoNotAssignLeadersByViewTemplateCadCommandBuilder h"],
            sorter.Sort(builders).Select(b => b.Builder.Name + " " + b.Group).Take(2));
        // Sorting rewrites the file: builders it lacked, such as AssignLeadersBy…, are added as
        // items, and the unknown "Gone" is dropped.
        var rewritten = File.ReadAllText(orderingFile);
        Assert.Contains("<Item>AssignLeadersByViewTemplateCadCommandBuilder</Item>", rewritten);
        Assert.DoesNotContain("Gone", rewritten);
    }

    /// <summary>
    /// Runs after each test and deletes that test's data folder.
    /// </summary>
    public void Dispose()
    {
        StartedApplication.DeleteDataFolder(_dataFolder);
    }

    /// <summary>
    /// Opens a read connection and fails the test if the view cannot be read. It returns one
    /// (untyped instance id, layer name) pair for each user-defined layer facade of the view.
    /// </summary>
    internal static (InstanceId, string)[] Layers(IConcurrentRepository repository, ViewId viewId)
    {
        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProductView(viewId, out var view));
        return view.GetPredefinedFacades<IProductInstanceUserDefinedLayer>().Select(layer => (layer.ProductInstanceId.AsUntyped(), layer.LayerName)).ToArray();
    }
}
