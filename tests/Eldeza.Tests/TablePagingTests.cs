/*
 * Tests of table paging inside a stamp's frame, and of the factory used when table preparation is
 * not supported. StampFrame builds a 390×287 mm inner frame with a 185×55 mm title block; the
 * tests check the first page's maximum height for a table that reaches over the title block and
 * for one that stays clear of it. A table that is not split gets no height and no further slots.
 * The not-supported factory is expected to return blocks marked not supported, with no pages.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments: a table's block prepared through the preparer factory, and the page heights a table in a
/// stamp's frame is split by.
/// </summary>
public sealed class TablePagingTests
{
    private static Distance Mm(double value) => Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(value));

    /// <summary>
    /// A 390×287 mm inner frame with a 185×55 mm title block in its bottom-right corner; the table
    /// starts 20 mm in, 10 mm down, and keeps 5 mm above the frame's bottom.
    /// </summary>
    private static TablePaging StampFrame()
    {
        var sheet = new StampSheetArea(new StampAreaSize(Mm(390), Mm(287)), new StampAreaSize(Mm(185), Mm(55)));
        // The same sheet area fills both sheet arguments and no part sheets are given, so the
        // frame is one plain sheet.
        return TablePaging.StampFrame(new StampPageTableFrame(sheet, ConstantList<StampPartSheet>.Empty, sheet,
            new TableInStampSettings(Mm(20), Mm(10), Mm(5), TablePagesFlow.Vertical, Mm(2))));
    }

    [Fact]
    public void Where_no_table_preparation_is_supported_the_factory_hands_out_a_not_supported_block_without_pages()
    {
        IConcurrentTableReferenceBlockPreparerFactory factory = NotSupportedTableBlockPreparerFactory.Instance;

        // Defaults, and null! entries for the register, are passed because the not-supported
        // preparer is expected to return its marker without reading them.
        var block = factory.Create().PrepareBlock(default, default(FamilyId), default, TablePaging.NotSplit);
        // The same instance is cast to the register factory, so one object serves both kinds of
        // preparer.
        var register = ((IConcurrentDocumentationRegisterBlockPreparerFactory)factory).Create<object>()
            .PrepareBlock(default, default(FamilyId), new DocumentationRegisterFillEntries<object>(null!, null!), TablePaging.NotSplit);

        Assert.Equal(PlacedTableBlock.NotSupported, block.Block);
        Assert.Equal(0, block.Pages.Count);
        Assert.Equal(PlacedTableBlock.NotSupported, register.Block);
    }

    [Fact]
    public void A_table_reaching_over_the_title_block_may_take_the_frame_height_less_the_block_offset_and_gap()
    {
        var pagination = StampFrame().PaginationFor(Mm(200));

        // Reaching over the title block leaves 287 - 55 - 10 - 5 = 217 mm above it; the gap
        // between pages is the 2 mm from the settings.
        Assert.True(pagination.FirstPageMaxHeight.Equals(Mm(287 - 55 - 10 - 5), Distance.Epsilon));
        Assert.True(pagination.PagesGap.Equals(Mm(2), Distance.Epsilon));
    }

    [Fact]
    public void A_table_clear_of_the_title_block_may_take_the_whole_frame_height_less_offset_and_gap()
    {
        var pagination = StampFrame().PaginationFor(Mm(150));

        // Clear of the title block, only the offset and bottom gap come off: 287 - 10 - 5 = 272
        // mm.
        Assert.True(pagination.FirstPageMaxHeight.Equals(Mm(287 - 10 - 5), Distance.Epsilon));
    }

    [Fact]
    public void A_table_not_split_stays_on_one_page()
    {
        // Even a 500 mm table gets a zero first-page height and no other slots, so it is never
        // split.
        Assert.Equal(Distance.Zero, TablePaging.NotSplit.PaginationFor(Mm(500)).FirstPageMaxHeight);
        Assert.Equal(0, TablePaging.NotSplit.OtherPageSlotsFor(Mm(500)).Count);
    }
}
