using System;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments: a table in a document's stamp cut over the stamp's parts, and the sheets' rule of which sheets may hold parts.
/// </summary>
public sealed class TableInStampCuttingTests
{
    private static Meter Mm(double value) => ValueObjectsAccess.Meter.FromMillimeter(value);

    private static Distance MmDistance(double value) => Distance.CreateOrThrow(Mm(value));

    [Fact]
    public void A_table_of_three_pages_keeps_its_moved_part_and_places_the_default_part_at_its_last_page()
    {
        var format = new StampSheetFormat(StampFrameFormat.A3Landscape, new StampAreaSize(MmDistance(185), MmDistance(55)));
        var moved = new TransformationMatrix(new Position3D(Mm(500), Mm(-300), Mm(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        StampSheets sheets = new StampWithPartSheets(format, ConstantList.Create<PartSheet>(new MovedPartSheet(format, moved)), format);

        Assert.True(sheets.TryCut(new ThreePagesCutting(), default,
            new TableInStampSettings(MmDistance(20), MmDistance(10), MmDistance(5), TablePagesFlow.HorizontalRight, MmDistance(2)), out var cut));

        // Page 2 lies on the moved part; page 3, past the parts, on a default part moved 800 mm right, where page 3 is drawn.
        Assert.Equal(2, cut.Layout.PartPlacements.Count);
        Assert.Same(moved, cut.Layout.PartPlacements[0]);
        Position3D defaultPart = cut.Layout.PartPlacements[1].Translation;
        Assert.Equal(0.8, ValueObjectsAccess.Meter.ValueInMeter(defaultPart.X), 9);
        Assert.Equal(0, ValueObjectsAccess.Meter.ValueInMeter(defaultPart.Y), 9);
        Assert.False(cut.Layout.OverflowsFrame);
    }

    [Theory]
    [InlineData(DocumentationSubtype.MainSetDocument, true)]
    [InlineData(DocumentationSubtype.MainSetSheet, false)]
    [InlineData(null, false)]
    public void Only_documents_hold_several_stamps(DocumentationSubtype? subtype, bool allows)
        => Assert.Equal(allows, SheetStampRules.AllowsSeveralStamps(subtype));

    /// <summary>
    /// A sheet whose stamps all have a 390×287 mm inner frame at the origin, on which the table's block comes out in
    /// three pages 400 mm apart.
    /// </summary>
    private sealed class ThreePagesCutting : ITableInStampSheetCutting
    {
        public bool TryReadInnerFrame(CadController cadController, StampFrameFormat frameFormat, out InnerFrame frame)
        {
            frame = new InnerFrame(Position3D.Zero, new StampAreaSize(MmDistance(390), MmDistance(287)));
            return true;
        }

        public bool TryPrepareBlock(CadController cadController, TablePaging paging, out TableBlock? tableBlock)
        {
            tableBlock = new TableBlock(PlacedTableBlock.Available(new ObjectId(new CadDatabaseId(Guid.NewGuid()), 1)), ConstantList.Create(
                Page(0), Page(400), Page(800)));
            return true;
        }

        public TablePagePlacement PagePlacementAt(Position3D tableOrigin) => new(tableOrigin, TransformationMatrixStruct.Identity);

        private static PlacedTablePage Page(double x) => new(new Position2D(Mm(x), Mm(0)), MmDistance(300), MmDistance(200));
    }
}
