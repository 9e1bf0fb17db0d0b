/*
 * Four tests cover drawing tables into host drawings and building table view content in an open
 * project. Two tests fill a plain drawing's model space directly: one through the table mirror
 * block filler with a paging that splits rows across pages, the other through the stamp table
 * block filler with a template and field values. A third test waits for the content provider to
 * assemble the profile and template from families that the TableView helper writes. The fourth
 * places a table reference on a space view, draws it with a full refresh of the attached view
 * document, and inspects the entity and block it produced. Structure and Millimeters build the
 * inputs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadTableView;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.CadViewEntities;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.TableView;
using Eldeza.TableView.DataVisualisation;
using Eldeza.ViewDocuments;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.Container;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadTableView's tables drawn into a drawing: a table's render structure becomes the host's tables in a block, one per page.
/// </summary>
public sealed class CadTableViewTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_table_is_drawn_into_a_drawing_as_one_host_table_per_page_of_its_paging()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The drawing is opened directly from a path in the data folder rather than through a
        // view, so the test itself drives the filler.
        var document = application.Host.DocManager.Open(Path.Combine(_dataFolder, "drawing.dwg"));
        var database = CadDatabase.Of(document.DatabaseId);
        // SpaceRecordId of the block table gives the model space record, which is the block both
        // fills draw into.
        var modelSpaceId = database.Get<DbBlockTable>(database.BlockTableId).SpaceRecordId();
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(project).Create(application.Host.CreateEnvironment());
        // This is a vertical flow paging with 25 mm, 25 mm and a 5 mm gap. With the 10 mm rows
        // from Structure, A and B fit on the first page and C moves to a second page.
        var paging = TablePaging.Flow(new PlacedTablePagination(Millimeters(25), Millimeters(25), TablePagesFlow.Vertical, Millimeters(5)));

        var filler = new Factory<IConcurrentTableMirrorBlockFiller>().Create(project);
        // One controller, pairing the environment with converters for this document's database, is
        // reused for both fills.
        var controller = new CadController(environment, new DrawingConverters(document.Database));

        var pages = filler.Fill(controller, modelSpaceId, Structure("A", "B", "C"), paging);
        // skipErased: true leaves out the tables the filler has erased, so only live tables are
        // compared.
        var tables = database.Get<DbBlockTableRecord>(modelSpaceId).NewIterator(skipErased: true).Select(id => database.Get<McTable>(id)).ToArray();
        Assert.Equal(2, pages.Count);
        // Each table holds its page's row texts in order: A and B in the first table, C in the
        // second.
        Assert.Equal([["A", "B"], ["C"]], tables.Select(table => table.Content!.Sections.SelectMany(section => section.Cells).Select(cell => cell.Text)));
        // Worked example: -(2 * 10.0 + 5.0) = -25. The vertical flow puts the second table below
        // the first page's two rows of 10 and the gap of 5.
        Assert.Equal(-(2 * 10.0 + 5.0), tables[1].GetPageOrigin(0).Y, 6);

        // Drawn again with one page, the block keeps one table: the one no page needs is erased.
        filler.Fill(controller, modelSpaceId, Structure("D"), paging);
        var left = database.Get<DbBlockTableRecord>(modelSpaceId).NewIterator(skipErased: true).Select(id => database.Get<McTable>(id)).ToArray();
        // Assert.Single fails if the second table were still among the live objects.
        Assert.Equal("D", Assert.Single(left).Content!.Sections.Single().Cells.Single().Text);
    }

    /// <summary>
    /// The stamp table block filler the start registers draws a stamp's table as one host table, its template's cells
    /// holding the stamp's field values where it has them.
    /// </summary>
    [Fact]
    public async Task A_stamp_table_is_drawn_with_the_stamp_field_values_in_its_cells()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var document = application.Host.DocManager.Open(Path.Combine(_dataFolder, "drawing.dwg"));
        var database = CadDatabase.Of(document.DatabaseId);
        var modelSpaceId = database.Get<DbBlockTable>(database.BlockTableId).SpaceRecordId();
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(project).Create(application.Host.CreateEnvironment());
        var style = new TableCellStyle("Standard", Millimeters(2.5), TableHorizontalAlignment.Left, TableVerticalAlignment.Top);
        // The template has two 40 mm columns and one 8 mm data row. Its overrides set the text
        // "Designed" at (0, 0) and no text at (0, 1).
        var template = new TableTemplate(style, false, TablePageMode.Continuous, 0, null, ".",
            ConstantList.Create(new TableTemplateColumn(Millimeters(40), false), new TableTemplateColumn(Millimeters(40), false)),
            ConstantList.Create(new TableTemplateSection(TableSectionKind.Data, ConstantList.Create(new TableTemplateRow(Millimeters(8))),
                ConstantList.Create(new TableTemplateCellOverride(0, 0, "Designed", null!), new TableTemplateCellOverride(0, 1, null, null!)),
                ConstantList<TableTemplateMergedRegion>.Empty)), ConstantList<TableTemplateTextStyle>.Empty);
        var values = ConstantDictionary.CreateBuilder<StampTemplateCellAddress, string>();
        // The value "Ivanov" is keyed by the three-part address (0, 0, 1). The drawn table shows
        // it right after "Designed".
        values.Add(new StampTemplateCellAddress(0, 0, 1), "Ivanov");

        // This filler comes from the application's lifetime, not the project's, yet draws through
        // a controller built on the project's environment.
        new Factory<IConcurrentStampTableBlockFiller>().Create(application.Lifetime)
            .Fill(new CadController(environment, new DrawingConverters(document.Database)), modelSpaceId, template, new StampFieldValues(values.MoveToConstant()));

        // Exactly one live table ends up in model space for the stamp.
        var table = Assert.Single(database.Get<DbBlockTableRecord>(modelSpaceId).NewIterator(skipErased: true).Select(id => database.Get<McTable>(id)));
        Assert.Equal(["Designed", "Ivanov"], table.Content!.Sections.SelectMany(section => section.Cells).Select(cell => cell.Text));
    }

    /// <summary>
    /// Eldeza.Bim.CacheControllers's table view controllers in an open project: a table view showing a profile gets its content entry from the
    /// controller, with the profile built of the profile product and the table template of its template families.
    /// </summary>
    [Fact]
    public async Task A_table_view_s_content_holds_its_profile_and_the_template_built_of_the_profile_s_families()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Unmarked: the view's product holds no instances, so only the profile and template matter
        // here.
        var (viewId, profileId) = TableView(project);
        var provider = new Factory<IConcurrentTableViewContentProvider>().Create(project);

        TableViewContent? content = null;
        TableViewProfile? built = null;
        TableTemplate? template = null;
        // Content, profile and template are separate data entries that may still lack data.
        // SpinUntil polls all three for 20 seconds, and the out variables keep the values from the
        // passing call.
        Assert.True(SpinWait.SpinUntil(() => provider.GetContent(viewId).TryGetValue(out content) && content.CurrentProfile.TryGetData(out built)
            && content.TableTemplate.TryGetData(out template), TimeSpan.FromSeconds(20)));
        Assert.Equal(profileId.AsUntyped(), content!.CurrentProfile.Id);
        Assert.Equal("Ducts", built!.Name);
        // The decimal separator comes from the root template family, not from any column or row.
        Assert.Equal(",", template!.DecimalSeparators);
        // The columns come out ordered by Index. The helper writes (1, 20 mm) first and (0, 30 mm)
        // second, and the template lists 30 mm before 20 mm.
        Assert.Equal(new[] { Millimeters(30), Millimeters(20) }, new[] { template.Columns[0].Width, template.Columns[1].Width });
        // The single data row family yields exactly one section, of data kind.
        Assert.Equal((1, TableSectionKind.Data), (template.Sections.Count, template.Sections[0].Kind));
    }

    /// <summary>
    /// Eldeza.CadTableView's job: a table reference placed on a view, drawn into the view's attached document by its full refresh: an
    /// entity in the drawing's model space that draws the reference's table (the mirror block, or the frame saying why
    /// the table is not available) under the reference's placement.
    /// </summary>
    [Fact]
    public async Task A_table_reference_on_a_view_is_drawn_into_the_attached_view_document()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The view id is built from two new Guids, and SpaceViewAndLevel creates the space view
        // under that id.
        var viewId = new ViewId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        var (view, _) = ViewDocumentModelDrawingTests.SpaceViewAndLevel(project, viewId);
        // Marked, so the table view's product holds the two instances whose marks become the rows.
        var (tableViewId, _) = TableView(project, marked: true);
        // The table view's content and rows are built in the background; the reference is drawn once they are: a row for
        // each of the view's two marked instances.
        var contentProvider = new Factory<IConcurrentTableViewContentProvider>().Create(project);
        var rowsProvider = new Factory<IConcurrentTableViewDocumentRowsProvider>().Create(project);
        // Drawing waits until the content has its template and the rows provider returns exactly
        // two rows, one for each marked instance.
        Assert.True(SpinWait.SpinUntil(() => contentProvider.GetContent(tableViewId).TryGetValue(out var content)
            && content.TableTemplate.TryGetData(out _) && rowsProvider.GetDocumentRows(content, CancellationToken.None).TryGetValue(out var rows)
            && rows.Rows.Count == 2, TimeSpan.FromSeconds(20)));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The placement sets the origin at 2 m, 3 m, 0 with the standard axes, so the reference is
        // only translated.
        var placement = new TransformationMatrix(new Position3D(Meter.FromMeter(2), Meter.FromMeter(3), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        Assert.True(repository.TryExecuteTransaction(access => access.NewProduct().AddPredefinedFamily<ITableReference>().EditableFacade()
            .SetProperty(r => r.SourceViewId, tableViewId).SetProperty(r => r.Transformation, placement), TransactionDescription.AddingTableView));
        IDataCacheEntry<IDrawableObjectData> reference;
        using (var read = repository.ReadConnection())
        {
            var facade = read.GetProducts().SelectMany(p => p.GetPredefinedFacades<ITableReference>()).Single();
            // The drawable data is built from the facade while the read connection is open. The
            // entry is kept for the refresh after the connection closes.
            reference = new Factory<IConcurrentDrawableFamiliesDataCreator>().Create(project).Create(facade, read);
        }
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        // Attaching links the opened document to the view. The container then finds it by the
        // document's database id.
        new Factory<IConcurrentDwgDocumentAttacher>().Create(project).AttachToDocumentOrThrow(environment, document, viewId);
        Assert.True(new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project).TryGetDocument(document.Database.Id, out var attached));

        // The full refresh receives only the reference's entry, keyed by its own id, together with
        // the view.
        attached.FullRefresh(environment, new FullRefreshDrawingData(ConstantDictionary.Create((reference.Id, reference)), view));

        using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
        using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
        // Single: the reference's entity is the only object in model space after the refresh.
        var drawn = Assert.Single(modelSpace.Object.NewIterator());
        // The attached document's object map links the reference's id to that same entity.
        Assert.True(attached.DwgViewDocumentObjectIdMap.TryGetObjectId(reference.Id, out var referenceObjectId));
        Assert.Equal(referenceObjectId, drawn);
        Assert.True(environment.OpenCadObjectService.TryOpen(drawn, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
        // RecordingWorldDraw collects the primitives the entity emits while it draws itself.
        var draw = new RecordingWorldDraw();
        using (entity.ToCookie())
        {
            entity.WorldDraw(draw);
        }

        // Every primitive recorded is of kind Block, so the entity drew a block.
        Assert.Equal(["Block"], draw.Primitives.Select(p => p.Kind).Distinct());
        // The block drawn is the reference's mirror: a record of the drawing holding the host's table.
        var database = CadDatabase.Of(document.DatabaseId);
        var blocks = database.Get<DbBlockTable>(database.BlockTableId);
        // Among the block records other than model space, exactly one McTable is found.
        var table = Assert.Single(blocks.GetTableRecords(true).Where(id => id != blocks.SpaceRecordId())
            .SelectMany(id => database.Get<DbBlockTableRecord>(id).NewIterator(skipErased: true)).Select(id => database.Get<CadDbObject>(id)).OfType<McTable>());
        // The rows hold the instances' marks, sorted ascending by the column's reflection.
        Assert.Equal(["D-1", "D-2"], table.Content!.Sections.SelectMany(section => section.Cells).Select(cell => cell.Text).Where(text => !string.IsNullOrEmpty(text)));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A table view showing a profile ("Ducts": a column shown in documents; two columns of its template and a data row).
    /// Marked, the profile's group reflects the user's "Marks.Mark" into the column, sorted ascending, and the view's
    /// product holds two instances marked "D-2" and "D-1".
    /// </summary>
    private static (ViewId View, ProductId Profile) TableView(IAsyncNestedLifetime project, bool marked = false)
    {
        // This is the type definition id for string, used below as the type of the Mark property.
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string)).TypeDefinitionId;
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        ViewId viewId = default;
        ProductId profileId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var profile = access.NewNamedProduct("Ducts", null);
            // The profile family is added through the schema's predefined family description, and
            // the family it returns is discarded.
            Assert.True(profile.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(ITableViewProfile))!, out _));
            Assert.True(profile.TryAddPredefinedFamily<ITableTemplate>(out var root));
            root.EditableFacade().SetProperty(t => t.DecimalSeparators, ",");
            // The columns are written out of order, index 1 before index 0, and both point to the
            // root template through TemplateId.
            foreach (var (index, width) in new[] { (1, 20.0), (0, 30.0) })
            {
                profile.AddPredefinedFamily<ITableTemplateColumn>().EditableFacade().SetProperty(c => c.TemplateId, root.Id)
                    .SetProperty(c => c.Index, index).SetProperty(c => c.Width, Millimeters(width));
            }
            profile.AddPredefinedFamily<ITableTemplateRow>().EditableFacade().SetProperty(r => r.TemplateId, root.Id)
                .SetProperty(r => r.SectionKind, TableSectionKind.Data).SetProperty(r => r.Height, Millimeters(8));
            // A single column info at index 0, shown in both the table view and documents; the
            // reflection below targets it.
            var column = profile.AddPredefinedFamily<ITableViewColumnInfo>();
            column.EditableFacade().SetProperty(c => c.Index, 0)
                .SetProperty(c => c.ColumnWidth, ValueObjectsAccess.PositiveScalar.CreateOrThrow(1))
                .SetProperty(c => c.DisplayMode, ColumnDisplayMode.DisplayInTableViewAndDocument);
            profileId = profile.Id;
            // The model product owns both the table view and, when marked, the instances the rows
            // are drawn from.
            var model = access.NewProduct();
            if (marked)
            {
                // A custom family "Marks" with one string property "Mark"; each component gets its
                // own family with a value set.
                var marks = access.NewCustomFamilyDescription("Marks");
                var mark = marks.AddPropertyDescription("Mark", text).PropertyId;
                var group = profile.AddPredefinedFamily<ITableViewGroup>();
                group.EditableFacade().SetProperty(g => g.Index, 0);
                // The reflection ties the group and the column to the Mark field, with mask
                // "{p.0}", ascending sorting, and FamilyLocation.AnyLevel with 0.
                profile.AddPredefinedFamily<ITableViewColumnReflection>().EditableFacade().SetProperty(r => r.GroupId, group.Id.AsUntyped())
                    .SetProperty(r => r.ColumnId, column.Id.AsUntyped()).SetProperty(r => r.Mask, "{p.0}").SetProperty(r => r.SortingType, SortingType.Ascending)
                    .SetProperty(r => r.FamilyFieldIdentifiers, (IReadOnlyList<FamilyFieldIdInHierarchy>)[new FamilyFieldIdInHierarchy(marks.FacadeId, mark,
                        new FamilyLocationInHierarchy(FamilyLocation.AnyLevel, 0))]);
                // "D-2" is added before "D-1", so the D-1, D-2 order in the drawn table comes from
                // the ascending sort, not from insertion order.
                foreach (var value in new[] { "D-2", "D-1" })
                {
                    var component = access.NewProduct();
                    Assert.True(component.TryAddFamily(marks.AsReadOnly(), out var family));
                    family.GetProperty(mark).SetUntypedValue(value);
                    model.NewProductInstance(component);
                }
            }

            // The table view belongs to the model product, and its current profile family points
            // to the profile product.
            var view = model.NewView<ITableView>();
            view.AddPredefinedFamilyOrThrow<ICurrentTableViewProfile>().EditableFacade().SetProperty(p => p.ProfileProductId, profileId);
            viewId = view.Id;
        }, TransactionDescription.AddingTableView));
        return (viewId, profileId);
    }

    /// <summary>
    /// Converts millimetres to metres and wraps the result as a Distance, throwing if
    /// Distance.CreateOrThrow rejects the value.
    /// </summary>
    private static Distance Millimeters(double value) => Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(value));

    private static TableRenderStructure Structure(params string[] texts)
    {
        var style = new TableCellStyle("Standard", Millimeters(2.5), TableHorizontalAlignment.Left, TableVerticalAlignment.Top);
        // Each text becomes one 10 mm row with a single cell in the 2.5 mm style. Structure("A",
        // "B", "C") therefore gives three rows under one 40 mm column.
        var rows = texts.Select(text => new TableRenderRow(Millimeters(10), ConstantList.Create(new TableRenderCell(text, style)))).ToConstantList();
        return new TableRenderStructure(false, TablePageMode.Continuous, 0, Distance.Zero, ".", style, ConstantList.Create(new TableRenderColumn(Millimeters(40), false)),
            ConstantList.Create(new TableRenderSection(TableSectionKind.Data, rows, ConstantList<TableRenderMergedRegion>.Empty)), ConstantList<TableTemplateTextStyle>.Empty);
    }
}
