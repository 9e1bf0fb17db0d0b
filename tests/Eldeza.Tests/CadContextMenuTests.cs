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
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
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
/// 158's editor context menu, as 001's registrator hands it out in the application lifetime: the open project's
/// command builders (209's) fill the host's menu for the document's selection, and a chosen item sends its command with
/// its parameters.
/// </summary>
public sealed class CadContextMenuTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_project_s_builders_offer_the_drawing_s_layers_for_a_selected_instance_and_the_chosen_one_is_sent_with_the_layer_command()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, _) = CadProjectDemoInsertCommandTests.ViewAndComponent(application, project);
        var (instance, _) = ViewDocumentModelDrawingTests.LevelInstance(project, new Position3D(Meter.FromMeter(1), Meter.FromMeter(1), Meter.FromMeter(0)));
        var context = new RepresentationCreationContext(Default<IConcurrentProductInstanceLayerProvider>(), Default<IConcurrentClipSourceBlockProvider>(),
            Default<IConcurrentTableReferenceBlockPreparerFactory>(), Default<IConcurrentDocumentationRegisterBlockPreparerFactory>(),
            Default<IConcurrentTableInStampLayoutWriter>(), Default<IConcurrentJointElementGripsProvider>());
        Assert.True(new Factory<IConcurrentRepresentationFactory>().Create(project).TryCreateViewRepresentation(parameters.DwgViewDataEntry, instance, context, out var representation));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        var entities = new Factory<IFactory<ViewId, IViewEntityFactory>>().Create(project).Create(project, parameters.ViewId).AddObjectViews(environment,
            parameters.Document.Database, ConstantList.Create(representation), parameters.DwgViewDataEntry.GetData()!,
            new Factory<IResettableSceneGraphicsController>().Create(project), Default<IAssociativityCadObjectService>());
        var database = CadDatabase.Of(parameters.Document.Database.Id);
        database.Get<DbLayerTable>(database.LayerTableId).Add(new DbLayerTableRecord("Ducts"));
        parameters.Document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(entities[0].ObjectId, [])]));
        var menu = Assert.Single(new Factory<IReadOnlyCollection<IEditorUIContextMenu>>().Create(application.Lifetime).OfType<ICommonContextMenu>());

        var built = menu.GetMenuContextForActualSelectionSet(environment);
        var layers = Assert.Single(built.Items, item => item.Label == DemoStrings.SetLayer).Popup!.Items;
        menu.OnCommand(environment, Assert.Single(layers, item => item.Label == "Ducts").Index);

        var drawingLayers = parameters.Document.Database.GetAvailableLayersNames(application.Host.OpenCadObjectService).AsEnumerable();
        Assert.Equal(drawingLayers.Order(), layers.Select(item => item.Label!).Order());
        Assert.Equal("_ELDEZA_SET_LAYER\n", application.Host.DocManager.SentStrings[^1].String);
        Assert.True(new Factory<IConcurrentMenuCommandParametersManager>().Create(application.Lifetime).TryPopParameters(out SetProductInstancesLayerCadCommandParameters? chosen));
        Assert.Equal(new SetProductInstancesLayerCadCommandParameters("Ducts", true), chosen);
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

    private static T Default<T>() => DispatchProxy.Create<T, ViewDocumentModelDrawingTests.Defaults>();

    private record Builder(string Name) : ICommandBuilder
    {
        public IEnumerable<MenuCommand> GetSupportedContextMenuCommands(ConstantList<ObjectSelectionItem> objectSelectionItems, MenuCommandDocumentParameters parameters) => [];
    }

    private sealed record GroupedBuilder(string Name, string Group) : Builder(Name), IGroupedCommandBuilder;
}
