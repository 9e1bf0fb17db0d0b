using System.Linq;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;
using Xunit;

namespace Eldeza.Core.Tests;

public sealed class TableViewRenderTests
{
    private static readonly TableCellStyle Style = new("Standard", Distance.CreateOrThrow(new Meter(0.0025)),
        TableHorizontalAlignment.Left, TableVerticalAlignment.Top);

    [Fact]
    public void Compose_PutsDocumentRowsInPlaceOfTheDataPlaceholder_AndShiftsMergedRegionsBelow()
    {
        var rows = ConstantList.Create(
            TableViewDocumentRow.CreateDataRow(ConstantList.Create("AB-1", "2")),
            TableViewDocumentRow.CreateSeparator(),
            TableViewDocumentRow.CreateDataRow(ConstantList.Create("AB-2")));
        var header = Section(TableSectionKind.CommonHeaderOnFirstPage, 1, new TableTemplateCellOverride(0, 0, "Mark", null!));
        var data = Section(TableSectionKind.Data, 2, new TableTemplateMergedRegion(0, 1, 1, 1));

        var structure = new ConcurrentTableRenderStructureComposer().Compose(
            new TableComposeInput(Template(header, data), new TableViewDocumentRows(ConstantList.Create("Mark", "Count"), rows)));

        Assert.Equal(new[] { TableSectionKind.CommonHeaderOnFirstPage, TableSectionKind.Data }, structure.Sections.ToArray(s => s.Kind));
        Assert.Equal("Mark", structure.Sections[0].Rows[0].Cells[0].Text);
        Assert.Equal(new[] { "AB-1|2", "|", "AB-2|", "|" },
            structure.Sections[1].Rows.ToArray(r => string.Join("|", r.Cells.ToArray(c => c.Text))));
        Assert.Equal(new TableRenderMergedRegion(0, 3, 1, 3), structure.Sections[1].MergedRegions.Single());
    }

    private static TableTemplateSection Section(TableSectionKind kind, int rowCount, params object[] parts) => new(kind,
        Enumerable.Repeat(new TableTemplateRow(Distance.CreateOrThrow(new Meter(0.008))), rowCount).ToConstantList(),
        parts.OfType<TableTemplateCellOverride>().ToConstantList(), parts.OfType<TableTemplateMergedRegion>().ToConstantList());

    private static TableTemplate Template(params TableTemplateSection[] sections) => new(Style, false, TablePageMode.Continuous, 0, null, ".",
        ConstantList.Create(new TableTemplateColumn(Distance.CreateOrThrow(new Meter(0.03)), false), new TableTemplateColumn(Distance.CreateOrThrow(new Meter(0.02)), false)),
        sections.ToConstantList(), ConstantList<TableTemplateTextStyle>.Empty);
}
