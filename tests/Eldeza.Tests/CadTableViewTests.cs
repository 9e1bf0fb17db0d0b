using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadTableView;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 221's tables drawn into a drawing: a table's render structure becomes the host's tables in a block, one per page.
/// </summary>
public sealed class CadTableViewTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_table_is_drawn_into_a_drawing_as_one_host_table_per_page_of_its_paging()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var document = application.Host.DocManager.Open(Path.Combine(_dataFolder, "drawing.dwg"));
        var database = CadDatabase.Of(document.DatabaseId);
        var modelSpaceId = database.Get<DbBlockTable>(database.BlockTableId).SpaceRecordId();
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(project).Create(application.Host.CreateEnvironment());
        var paging = TablePaging.Flow(new PlacedTablePagination(Millimeters(25), Millimeters(25), TablePagesFlow.Vertical, Millimeters(5)));

        var filler = new Factory<IConcurrentTableMirrorBlockFiller>().Create(project);
        var controller = new CadController(environment, new DrawingConverters(document.Database));

        var pages = filler.Fill(controller, modelSpaceId, Structure("A", "B", "C"), paging);
        var tables = database.Get<DbBlockTableRecord>(modelSpaceId).NewIterator(skipErased: true).Select(id => database.Get<McTable>(id)).ToArray();
        Assert.Equal(2, pages.Count);
        Assert.Equal([["A", "B"], ["C"]], tables.Select(table => table.Content!.Sections.SelectMany(section => section.Cells).Select(cell => cell.Text)));
        Assert.Equal(-(2 * 10.0 + 5.0), tables[1].GetPageOrigin(0).Y, 6);

        // Drawn again with one page, the block keeps one table: the one no page needs is erased.
        filler.Fill(controller, modelSpaceId, Structure("D"), paging);
        var left = database.Get<DbBlockTableRecord>(modelSpaceId).NewIterator(skipErased: true).Select(id => database.Get<McTable>(id)).ToArray();
        Assert.Equal("D", Assert.Single(left).Content!.Sections.Single().Cells.Single().Text);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static Distance Millimeters(double value) => Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(value));

    private static TableRenderStructure Structure(params string[] texts)
    {
        var style = new TableCellStyle("Standard", Millimeters(2.5), TableHorizontalAlignment.Left, TableVerticalAlignment.Top);
        var rows = texts.Select(text => new TableRenderRow(Millimeters(10), ConstantList.Create(new TableRenderCell(text, style)))).ToConstantList();
        return new TableRenderStructure(false, TablePageMode.Continuous, 0, Distance.Zero, ".", style, ConstantList.Create(new TableRenderColumn(Millimeters(40), false)),
            ConstantList.Create(new TableRenderSection(TableSectionKind.Data, rows, ConstantList<TableRenderMergedRegion>.Empty)), ConstantList<TableTemplateTextStyle>.Empty);
    }
}
