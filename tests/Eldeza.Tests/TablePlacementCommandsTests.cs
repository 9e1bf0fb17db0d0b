using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadProjectDemo.Commands.Documentation;
using Eldeza.CadProjectDemo.Commands.Tables;
using Eldeza.CadViewDocuments;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.Notification;
using Eldeza.TableView;
using Eldeza.ViewDocuments;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using DemoStrings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's table commands typed on the host's command table: a table view's reference placed on an open documentation
/// sheet by the placement jig (Eldeza.Editor.Basic.Reactors's handler adds it, Eldeza.CadTableView draws it), and a table template captured from a host table.
/// </summary>
public sealed class TablePlacementCommandsTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder named by a GUID
    /// written as 32 hex digits.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_table_reference_added_by_the_typed_command_on_an_open_sheet_is_drawn_with_the_model_s_products_values()
    {
        using var application = new StartedApplication(_dataFolder);
        // The project is kept in the data folder itself; OpenProject creates the folder if it is
        // not there.
        await using var project = await application.OpenProject(_dataFolder);
        var (tableViewId, profileId) = MarkedTableView(project);
        var sheetId = Sheet(project);
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        ITableViewData? tableViewData = null;
        // The command reads the caches: the profile with its template, the table view's data, the sheet's data and its
        // product's category (a documentation set).
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsWithTableTemplateData().ProductIds.Contains(profileId), TimeSpan.FromSeconds(20)));
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsWithTableViewProfileOptionData().Products.Any(p => new ProductId(p.Id) == profileId), TimeSpan.FromSeconds(20)));
        // The cache entry is created here, then polled; the lambda writes tableViewData through
        // its out argument once the data has loaded.
        var tableViewEntry = new Factory<IConcurrentDataCacheWithCreation<ITableViewData>>().Create(project).GetOrAddDataCacheEntry(tableViewId.AsUntyped());
        Assert.True(SpinWait.SpinUntil(() => tableViewEntry.TryGetData(out tableViewData), TimeSpan.FromSeconds(20)));
        var sheetEntry = new Factory<IConcurrentDataCacheWithCreation<ISpaceDwgViewData>>().Create(project).GetOrAddDataCacheEntry(sheetId.AsUntyped());
        ISpaceDwgViewData? sheetData = null;
        Assert.True(SpinWait.SpinUntil(() => sheetEntry.TryGetData(out sheetData), TimeSpan.FromSeconds(20)));
        Assert.IsType<DocumentationSheetViewData>(sheetData);
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsData().Products.Any(p => p.IsEntryOfGivenCategoryProduct(BuiltInCategories.DocumentationSets)), TimeSpan.FromSeconds(20)));
        var host = application.Host;
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(sheetId, "Sheet1.dwg", false), out var document));
        // The command takes its parameters from the menu parameters manager, so they are pushed
        // before the command is invoked.
        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new AddTableReferenceCadCommandParameters(tableViewId, tableViewData!));
        // This answers the jig's point pick before the command asks for it; the point (2, 3, 0)
        // comes back as the reference's translation of 2 m, 3 m, 0 m.
        host.InputManager.Answer(new CadPoint3D(2, 3, 0));

        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_ADD_TABLE_REFERENCE", host.CreateEnvironment(), document);

        // Eldeza.Editor.Basic.Reactors's handler puts the reference on the sheet at the picked point.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ITableReference? reference = null;
        Assert.True(SpinWait.SpinUntil(() =>
        {
            // A read connection is opened and disposed on every poll.
            using var read = repository.ReadConnection();
            // SingleOrDefault gives null until the handler has added the reference, and throws if
            // the sheet holds more than one.
            return read.TryGetProductView(sheetId, out var sheet) && (reference = sheet.GetPredefinedFacades<ITableReference>().SingleOrDefault()) is not null;
        }, TimeSpan.FromSeconds(20)));
        Assert.Equal((tableViewId, new Position3D(Meters(2), Meters(3), Meters(0))), (reference!.SourceViewId, reference.Transformation.Translation));

        // Drawn into the sheet's drawing: the reference's mirror block holds the host's table, its rows the instances' marks.
        var database = CadDatabase.Of(document.DatabaseId);
        string[] texts = [];
        // Up to 400 polls 50 ms apart, about 20 s, as with the other waits. The loop stops once
        // the cells read D-1 then D-2, the ascending order of the marks, although the model was
        // built with D-2 first.
        for (var i = 0; i < 400 && !texts.SequenceEqual(["D-1", "D-2"]); i++)
        {
            Thread.Sleep(50);
            // Work queued on the host's context executor runs here on the test thread, so drawing
            // updates can land between polls.
            host.ContextExecutor.RunPending();
            var blocks = database.Get<DbBlockTable>(database.BlockTableId);
            // Only block records other than the space record are searched, skipping erased
            // objects; from each host table with content, the non-empty cell texts are collected.
            texts = blocks.GetTableRecords(true).Where(id => id != blocks.SpaceRecordId())
                .SelectMany(id => database.Get<DbBlockTableRecord>(id).NewIterator(skipErased: true)).Select(id => database.Get<CadDbObject>(id)).OfType<McTable>()
                .Where(table => table.Content is not null).SelectMany(table => table.Content!.Sections.SelectMany(section => section.Cells)).Select(cell => cell.Text).Where(text => !string.IsNullOrEmpty(text)).ToArray();
        }

        // Checked again after the loop, so a timeout fails the test with the texts last read.
        Assert.Equal(["D-1", "D-2"], texts);
        Assert.True(host.DocManager.Close(document));
    }

    /// <summary>
    /// A documentation register goes only on a sheet of the set chosen in the project tree: typed on a sheet of another
    /// set, the working drawings register command places nothing and says so.
    /// </summary>
    [Fact]
    public async Task A_register_typed_on_a_sheet_of_another_set_than_the_menu_s_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Listening starts before the command runs, so its notification is caught; disposing the
        // lifetime ends the catching.
        await using var listening = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var sheetId = Sheet(project);
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsData().Products.Any(p => p.IsEntryOfGivenCategoryProduct(BuiltInCategories.DocumentationSets)), TimeSpan.FromSeconds(20)));
        var host = application.Host;
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(sheetId, "Sheet1.dwg", false), out var document));
        // A fresh model id cannot be the set that Sheet created, so the sheet belongs to a set
        // other than the menu's.
        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new AddDocumentationRegisterCadCommandParameters(new ModelId(Guid.NewGuid())));

        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_ADD_WORKING_DRAWINGS_REGISTER", host.CreateEnvironment(), document);

        // Opening the sheet's drawing may warn first (the host stand-in has no line types to load).
        NotificationEventArgs notification;
        do
        {
            notification = await notifications.Next();
        }
        while (notification.Level == NotificationLevel.Warning);

        // The refusal must be an error that carries the demo resource's message.
        Assert.Equal((NotificationLevel.Error, DemoStrings.DocumentationRegisterPlacedOnOwnSetSheet), (notification.Level, notification.Message));
        Assert.True(host.DocManager.Close(document));
    }

    public void Dispose()
    {
        // The test's own using statements have already disposed the application. DeleteDataFolder
        // retries at 200 ms intervals and lets the IOException from its tenth attempt escape.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Meters feeds positions compared with the picked point, and Millimeters feeds the template's
    /// sizes.
    /// </summary>
    private static Meter Meters(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    private static Distance Millimeters(double value) => Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(value));

    /// <summary>
    /// A documentation set's main set sheet.
    /// </summary>
    internal static ViewId Sheet(IAsyncNestedLifetime project)
    {
        ViewId sheetId = default;
        // The transaction lambda sets sheetId; if the transaction fails, the assertion fails the
        // test before a default id is returned.
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var set = access.NewNamedProduct("Set", null);
            set.AddFamilyOrThrow<IDocumentationSet>();
            // The view is created on the set product, then marked as a main set sheet with a
            // position in the set.
            var view = ViewEntitiesPasteTests.NewSpaceView(set, "Sheet1");
            ((IProductView)view).AddPredefinedFamilyOrThrow<IMainSetSheet>();
            ((IProductView)view).AddPredefinedFamilyOrThrow<IDocumentationSetViewPosition>();
            sheetId = view.Id;
        }, TransactionDescription.AddingProduct));
        return sheetId;
    }

    /// <summary>
    /// A table view of a model showing a profile ("Ducts": one column shown in documents, reflecting the user's
    /// "Marks.Mark" sorted ascending; its template of one column and a data row); the model holds two instances marked
    /// "D-2" and "D-1".
    /// </summary>
    internal static (ViewId View, ProductId Profile) MarkedTableView(IAsyncNestedLifetime project)
    {
        // The Mark property is typed as string through this schema id.
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string)).TypeDefinitionId;
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        ViewId viewId = default;
        ProductId profileId = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var profile = access.NewNamedProduct("Ducts", null);
            Assert.True(profile.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(ITableViewProfile))!, out _));
            // The root template's id links the template's single column (30 mm wide) and its data
            // row (8 mm high) to it.
            Assert.True(profile.TryAddPredefinedFamily<ITableTemplate>(out var root));
            profile.AddPredefinedFamily<ITableTemplateColumn>().EditableFacade().SetProperty(c => c.TemplateId, root.Id)
                .SetProperty(c => c.Index, 0).SetProperty(c => c.Width, Millimeters(30));
            profile.AddPredefinedFamily<ITableTemplateRow>().EditableFacade().SetProperty(r => r.TemplateId, root.Id)
                .SetProperty(r => r.SectionKind, TableSectionKind.Data).SetProperty(r => r.Height, Millimeters(8));
            var column = profile.AddPredefinedFamily<ITableViewColumnInfo>();
            // Column 0 is shown both in the table view and in documents, which lets it reach the
            // sheet's drawn table.
            column.EditableFacade().SetProperty(c => c.Index, 0)
                .SetProperty(c => c.ColumnWidth, ValueObjectsAccess.PositiveScalar.CreateOrThrow(1))
                .SetProperty(c => c.DisplayMode, ColumnDisplayMode.DisplayInTableViewAndDocument);
            profileId = profile.Id;
            var marks = access.NewCustomFamilyDescription("Marks");
            var mark = marks.AddPropertyDescription("Mark", text).PropertyId;
            var group = profile.AddPredefinedFamily<ITableViewGroup>();
            group.EditableFacade().SetProperty(g => g.Index, 0);
            // The reflection ties group 0 to column 0 and takes Marks.Mark from any level of the
            // hierarchy, sorted ascending.
            profile.AddPredefinedFamily<ITableViewColumnReflection>().EditableFacade().SetProperty(r => r.GroupId, group.Id.AsUntyped())
                .SetProperty(r => r.ColumnId, column.Id.AsUntyped()).SetProperty(r => r.Mask, "{p.0}").SetProperty(r => r.SortingType, SortingType.Ascending)
                .SetProperty(r => r.FamilyFieldIdentifiers, (IReadOnlyList<FamilyFieldIdInHierarchy>)[new FamilyFieldIdInHierarchy(marks.FacadeId, mark,
                    new FamilyLocationInHierarchy(FamilyLocation.AnyLevel, 0))]);
            // Each component carries the Marks family with its own value, and the model gets one
            // instance of each, two in all.
            var model = access.NewProduct();
            foreach (var value in new[] { "D-2", "D-1" })
            {
                var component = access.NewProduct();
                Assert.True(component.TryAddFamily(marks.AsReadOnly(), out var family));
                family.GetProperty(mark).SetUntypedValue(value);
                model.NewProductInstance(component);
            }

            // The view is named "Ducts" through its path family, and its current profile points at
            // the profile built above.
            var view = model.NewView<ITableView>();
            ((IProductView)view).AddPredefinedFamilyOrThrow<IViewPath>().EditableFacade().SetProperty(p => p.ViewName, "Ducts");
            view.AddPredefinedFamilyOrThrow<ICurrentTableViewProfile>().EditableFacade().SetProperty(p => p.ProfileProductId, profileId);
            viewId = view.Id;
        }, TransactionDescription.AddingTableView));
        return (viewId, profileId);
    }
}
