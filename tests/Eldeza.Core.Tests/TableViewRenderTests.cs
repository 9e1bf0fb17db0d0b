/*
 * Drives the table view pipeline from a grouped tree to rendered sections. Counter values are
 * filled into the tree's column values, rows are built from the tree, and a composer places those
 * rows into a template's data section. A second test checks the counter rule for a group that
 * continues the one before it, and a third checks how the composer lays out document rows, cell
 * overrides and merged regions. The helpers at the end build profiles, groups, columns and
 * template sections with fixed sizes, so each test sets only what it checks.
 */
using System;
using System.Linq;
using System.Threading;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Xunit;

namespace Eldeza.Core.Tests;

public sealed class TableViewRenderTests
{
    private static readonly TableCellStyle Style = new("Standard", Distance.CreateOrThrow(new Meter(0.0025)),
        TableHorizontalAlignment.Left, TableVerticalAlignment.Top);

    [Fact]
    public void TableView_RowsFromGroupedModelData_AreCountedSortedAndRenderedIntoTheDataSection()
    {
        InstanceId profileId = NewId(), groupId = NewId(), mark = NewId(), hidden = NewId();
        var reflection = new TableViewColumnReflection(NewId(), mark, JoinType.OutputTheValue, SortingType.Ascending, TableViewReflectionMask.Empty,
            "", "", new TableViewPostSummationMask("", ConstantList<InstanceId>.Empty, SummationKind.Text));
        // The group restarts its counter at 1, has one reflection on the mark column, and sorts by
        // mark.
        var group = Group(groupId, InitialValueSettingMethod.StartOver, 1) with { Reflections = ConstantList.Create(reflection), ColumnsSortingOrder = ConstantList.Create(mark) };
        // Two columns: Mark is displayed, Hidden is not.
        var profile = Profile(group) with { Columns = ConstantList.Create(Column(mark, "Mark", ColumnDisplayMode.DisplayInTableViewAndDocument),
            Column(hidden, "Hidden", ColumnDisplayMode.DoNotDisplay)) };
        var tree = new TableViewTreeStructure(profile);
        var node = new GroupedInstancesNode(new ColumnValuesComparer(group.ColumnsSortingOrder, group.Reflections), groupId, 0, 0);
        tree.Root.AddInnerGroup(node);
        // B is added before A, and each text carries a {c.0} placeholder that the counter setter
        // fills.
        foreach (var text in new[] { "B-{c.0}", "A-{c.0}" })
            node.AddGroupOfInstances(new GroupOfInstancesNodeWithInnerGroups(InstancesCollection.Empty, ConstantList.Create(
                new ColumnValueWithoutCounterValues(mark, text, ConstantList.Create(groupId)), new ColumnValueWithoutCounterValues(hidden, "x", ConstantList<InstanceId>.Empty))));
        // Must run before the rows are built, since the counters are written into the tree's
        // column values.
        new CounterValuesToColumnValuesSetter(new CounterValueProvider(profileId, profile)).Set(tree);

        var rows = new ConcurrentTableViewDocumentRowsBuilder().Build(tree, CancellationToken.None);
        var structure = new ConcurrentTableRenderStructureComposer().Compose(new TableComposeInput(Template(Section(TableSectionKind.Data, 1)), rows));

        Assert.Equal(new[] { "Mark" }, rows.ColumnNames.ToArray());
        // Rows come out sorted by mark with counters 1 and 2 in that order; Hidden is left out,
        // and the second template column stays empty, hence the trailing "|".
        Assert.Equal(new[] { "A-1|", "B-2|" }, structure.Sections.Single().Rows.ToArray(r => string.Join("|", r.Cells.ToArray(c => c.Text))));
    }

    [Fact]
    public void Counter_OfContinuingGroup_StartsAfterThePreviousGroupOfItsLevel()
    {
        InstanceId first = NewId(), second = NewId();
        // Both groups start at 5, and the second one continues the first.
        var provider = new CounterValueProvider(NewId(), Profile(Group(first, InitialValueSettingMethod.StartOver, 5), Group(second, InitialValueSettingMethod.ContinuePrevious, 5)));

        provider.Start(first);
        provider.IncrementCounter(first);
        provider.Start(second);

        // The first group starts at 5 and one increment takes it to 6; the second continues after
        // that, so 7 is expected.
        Assert.Equal(7, provider.GetValue(second));
    }

    [Fact]
    public void Compose_PutsDocumentRowsInPlaceOfTheDataPlaceholder_AndShiftsMergedRegionsBelow()
    {
        var rows = ConstantList.Create(
            TableViewDocumentRow.CreateDataRow(ConstantList.Create("AB-1", "2")),
            TableViewDocumentRow.CreateSeparator(),
            TableViewDocumentRow.CreateDataRow(ConstantList.Create("AB-2")));
        // A header section of one row whose cell at 0,0 is overridden with the text "Mark".
        var header = Section(TableSectionKind.CommonHeaderOnFirstPage, 1, new TableTemplateCellOverride(0, 0, "Mark", null!));
        // A data section of two template rows with one merged region at row 1.
        var data = Section(TableSectionKind.Data, 2, new TableTemplateMergedRegion(0, 1, 1, 1));

        var structure = new ConcurrentTableRenderStructureComposer().Compose(
            new TableComposeInput(Template(header, data), new TableViewDocumentRows(ConstantList.Create("Mark", "Count"), rows)));

        Assert.Equal(new[] { TableSectionKind.CommonHeaderOnFirstPage, TableSectionKind.Data }, structure.Sections.ToArray(s => s.Kind));
        Assert.Equal("Mark", structure.Sections[0].Rows[0].Cells[0].Text);
        // The two data rows and the separator are written in order, the separator and missing
        // cells as empty text, and one empty row is added at the end.
        Assert.Equal(new[] { "AB-1|2", "|", "AB-2|", "|" },
            structure.Sections[1].Rows.ToArray(r => string.Join("|", r.Cells.ToArray(c => c.Text))));
        // The template region's row index moves from 1 to 3, the last rendered row.
        Assert.Equal(new TableRenderMergedRegion(0, 3, 1, 3), structure.Sections[1].MergedRegions.Single());
    }

    /// <summary>
    /// The counter rule and initial value come from the arguments; the group has no reflections,
    /// filters, subgroups or sorting order.
    /// </summary>
    private static TableViewGroup Group(InstanceId id, InitialValueSettingMethod method, int initialValue) => new(id, "G", true, method, initialValue, 0, 0,
        ConstantList<TableViewColumnReflection>.Empty, ConstantList<TableViewFilter>.Empty, ConstantList<TableViewGroup>.Empty, ConstantList<InstanceId>.Empty);

    private static TableViewProfile Profile(params TableViewGroup[] groups) => new("P", ConstantList<ColumnInfo>.Empty, groups.ToConstantList(),
        new TableViewContentControl(null, false, false), false, 0, FilePath.Empty, FilePath.Empty, FilePath.Empty, FilePath.Empty, FilePath.Empty);

    private static ColumnInfo Column(InstanceId id, string name, ColumnDisplayMode mode) =>
        new(id, name, ValueObjectsAccess.PositiveScalar.CreateOrThrow(1), mode);

    private static InstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    /// <summary>
    /// rowCount identical rows 8 mm high; the loose parts are split by type into cell overrides and
    /// merged regions, and any other object is ignored.
    /// </summary>
    private static TableTemplateSection Section(TableSectionKind kind, int rowCount, params object[] parts) => new(kind,
        Enumerable.Repeat(new TableTemplateRow(Distance.CreateOrThrow(new Meter(0.008))), rowCount).ToConstantList(),
        parts.OfType<TableTemplateCellOverride>().ToConstantList(), parts.OfType<TableTemplateMergedRegion>().ToConstantList());

    /// <summary>
    /// Two columns, 30 mm and 20 mm wide, so each rendered row has two cells.
    /// </summary>
    private static TableTemplate Template(params TableTemplateSection[] sections) => new(Style, false, TablePageMode.Continuous, 0, null, ".",
        ConstantList.Create(new TableTemplateColumn(Distance.CreateOrThrow(new Meter(0.03)), false), new TableTemplateColumn(Distance.CreateOrThrow(new Meter(0.02)), false)),
        sections.ToConstantList(), ConstantList<TableTemplateTextStyle>.Empty);
}
