/*
 * Splits a table render structure into pages. The structure's sections are cut into row ranges,
 * each range gets a height from the supplied row heights, and pages are filled greedily from the
 * first range onward. Each page gets a header and footer chosen by its position (only, first,
 * middle or last page), and its rows as a copy of the structure with replaced sections. Paginate
 * lays later pages out along the configured flow, taking each page's limit and origin from the
 * given slots, while OnePage puts everything on one unlimited page at the origin.
 */
using System;
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Guard;

namespace Eldeza.CadTableView;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTablePaginator : IConcurrentTablePaginator
{
    /// <summary>
    /// Uses the heights stored on the structure's own rows rather than measured ones, and places
    /// every range on one page with the only-page header and footer, so no height limit applies.
    /// </summary>
    public ConstantList<TablePage> OnePage(TableRenderStructure structure)
    {
        Guard.ThrowIf.Argument.IsNull(structure);

        // Heights are indexed [section][row], the shape expected both by the range-height sum and
        // by the header/footer lookup.
        ConstantList<ConstantList<Distance>> rowHeights = RowHeightsOf(structure.Sections);
        ConstantList<TableRowRange> ranges = TableDataRowRanges.Find(structure.Sections);
        TablePageHeaderAndFooterByPosition headersAndFooters = TablePageHeaderAndFooterByPosition.Create(structure.Sections, rowHeights);
        TablePageHeaderAndFooter headerAndFooter = headersAndFooters.Only;

        var content = new PageContent(FirstRangeIndex: 0, EndRangeIndex: ranges.Count, HeaderAndFooter: headerAndFooter);

        TablePage page = ComposePage(structure, ranges, HeightsOf(ranges, rowHeights), content, Position2D.Zero);

        return ConstantList.Create(page);
    }

    /// <summary>
    /// Row heights come from drawnRowHeights, indexed [section][row]. The first page uses the
    /// pagination's first-page limit, and every later page takes its limit from its slot.
    /// </summary>
    public ConstantList<TablePage> Paginate(
        TableRenderStructure structure,
        PlacedTablePagination pagination,
        ConstantList<TablePageSlot> otherPageSlots,
        ConstantList<ConstantList<Distance>> drawnRowHeights)
    {
        Guard.ThrowIf.Argument.IsNull(structure);
        // Default, uninitialised list structs are rejected; an empty list is accepted.
        Guard.ThrowIf.Argument.IsStructNotInitialized(otherPageSlots.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(drawnRowHeights.IsValid);

        Distance width = structure.VisibleWidth();
        ConstantList<TableRowRange> ranges = TableDataRowRanges.Find(structure.Sections);
        ConstantList<Distance> rangeHeights = HeightsOf(ranges, drawnRowHeights);
        var headersAndFooters = TablePageHeaderAndFooterByPosition.Create(structure.Sections, drawnRowHeights);

        // A first page that turns out to be the last gets the only-page header and footer,
        // otherwise the first-page ones.
        var firstPageRules = new PageRules(
            pagination.FirstPageMaxHeight,
            headersAndFooters.Only,
            headersAndFooters.First);

        // Later pages use the last-page header and footer when they end the table, the middle ones
        // otherwise; MaxHeight is replaced per slot inside the loop.
        var otherPagesRules = new PageRules(
            pagination.OtherPagesMaxHeight,
            headersAndFooters.Last,
            headersAndFooters.Middle);

        PageContent content = PageContentStartingAt(rangeHeights, firstRangeIndex: 0, firstPageRules);

        TablePage page = ComposePage(structure, ranges, rangeHeights, content, Position2D.Zero);

        ConstantList<TablePage>.Builder pages = ConstantList.CreateBuilder<TablePage>(0);
        pages.Add(page);

        // Each non-last page consumes at least one non-zero-height range, so EndRangeIndex always
        // advances toward ranges.Count and the loop ends.
        while (content.EndRangeIndex < ranges.Count)
        {
            // pages.Count - 1 is the index among pages after the first, so the second page uses
            // slot 0. Pages beyond the supplied slots fall back to a flow slot with the
            // other-pages limit.
            TablePageSlot slot = SlotOf(otherPageSlots, pages.Count - 1, pagination);
            PageRules rules = otherPagesRules with { MaxHeight = slot.MaxHeight };

            content = PageContentStartingAt(rangeHeights, content.EndRangeIndex, rules);
            // The flow origin is derived from the previous page's final origin and height, so each
            // page follows the one placed before it.
            page = ComposePage(structure, ranges, rangeHeights, content, NextPageOrigin(page, width, pagination));

            // The slot maps the flow position to the page's actual origin.
            page = page with { Origin = slot.PageOriginAt(page.Origin) };
            pages.Add(page);
        }

        return pages.MoveToConstant();
    }

    private static TablePageSlot SlotOf(ConstantList<TablePageSlot> otherPageSlots, int otherPageIndex, PlacedTablePagination pagination)
    {
        if (otherPageIndex >= otherPageSlots.Count)
        {
            return new FlowPageSlot(pagination.OtherPagesMaxHeight);
        }

        return otherPageSlots[otherPageIndex];
    }

    /*
     * Ranges produce page content greedily, as a page's height does not depend on the position assigned later.
     * The greedy walk is done as one step (FirstRangeIndex -> EndRangeIndex].
     * The step is performed as an operation for one page.
     */
    private static PageContent PageContentStartingAt(ConstantList<Distance> rangeHeights, int firstRangeIndex, PageRules rules)
    {
        // A page takes everything left if the rest plus the last-page header and footer fits, or
        // if at most one non-zero-height range remains, even when that range overflows.
        if (IsLastPage(rangeHeights, firstRangeIndex, rules.MaxHeight, rules.HeaderAndFooterIfLast.Height))
        {
            return new PageContent(firstRangeIndex, rangeHeights.Count, rules.HeaderAndFooterIfLast);
        }

        // Reaching here means at least two non-zero-height ranges remain from firstRangeIndex,
        // which both index walks in PageBreakIndex rely on.
        int endRangeIndex = PageBreakIndex(rangeHeights, firstRangeIndex, rules.MaxHeight, rules.HeaderAndFooterIfNotLast.Height);

        return new PageContent(firstRangeIndex, endRangeIndex, rules.HeaderAndFooterIfNotLast);
    }

    private static bool IsLastPage(
        ConstantList<Distance> rangeHeights, int firstRangeIndex, Distance maxHeight, Distance headerAndFooterHeight)
    {
        // Zero-height ranges are not counted, so trailing empty ranges never force an extra page.
        bool onlyRangeLeft = CountNonZeroHeightRanges(rangeHeights, firstRangeIndex) <= 1;
        bool fits = Fits(headerAndFooterHeight + Sum(rangeHeights, firstRangeIndex, rangeHeights.Count), maxHeight);

        return onlyRangeLeft || fits;
    }

    private static int PageBreakIndex(
        ConstantList<Distance> rangeHeights, int firstRangeIndex, Distance maxHeight, Distance headerAndFooterHeight)
    {
        // The last non-zero-height range is never placed on a non-last page, so content is always
        // left for the last page and its footer.
        int footerMinHeightStart = IndexOfLastNonZeroHeightRange(rangeHeights);
        // The page always takes the first non-zero-height range, plus any zero-height ones before
        // it, even if it alone exceeds maxHeight; this guarantees progress.
        int endRangeIndex = IndexOfFirstNonZeroHeightRange(rangeHeights, firstRangeIndex) + 1;
        Distance pageHeight = headerAndFooterHeight + Sum(rangeHeights, firstRangeIndex, endRangeIndex);

        // Example: heights [2, 3, 4], header and footer 1, max 6. Start end=1, height 3; adding 3
        // gives 6, which fits, so end=2; index 2 is the last non-zero range, so the page stops and
        // the last page holds range 2 alone.
        while (endRangeIndex < footerMinHeightStart && Fits(pageHeight + rangeHeights[endRangeIndex], maxHeight))
        {
            pageHeight += rangeHeights[endRangeIndex];
            endRangeIndex++;
        }

        return endRangeIndex;
    }

    private static TablePage ComposePage(
        TableRenderStructure structure,
        ConstantList<TableRowRange> ranges,
        ConstantList<Distance> rangeHeights,
        PageContent content,
        Position2D origin)
    {
        // Sections go in order: header, one slice of body rows, then footer.
        ConstantList<TableRenderSection>.Builder sections = ConstantList.CreateBuilder<TableRenderSection>(capacity: 0);
        // Page height is the body ranges plus the header and footer heights; vertical flow uses it
        // to place the next page.
        Distance height = Sum(rangeHeights, content.FirstRangeIndex, content.EndRangeIndex);

        TablePageSection? header = content.HeaderAndFooter.Header;
        if (header is not null)
        {
            sections.Add(header.Section);
            height += header.Height;
        }

        // An empty span, as with a table that has no data ranges, yields a page with only header
        // and footer.
        if (content.FirstRangeIndex < content.EndRangeIndex)
        {
            TableRowRange firstRange = ranges[content.FirstRangeIndex];
            TableRenderSection firstSection = structure.Sections[firstRange.SectionIndex];
            // The slice runs from the first range's first row to the last range's last row, all
            // taken from the first range's section.
            int lastRowIndex = ranges[(content.EndRangeIndex - 1)].LastRowIndex;

            sections.Add(TableRenderSectionSlicer.Slice(firstSection, firstRange.FirstRowIndex, lastRowIndex));
        }

        TablePageSection? footer = content.HeaderAndFooter.Footer;
        if (footer is not null)
        {
            sections.Add(footer.Section);
            height += footer.Height;
        }

        // The page keeps every other property of the structure and swaps in only its own sections.
        var pageStructure = structure with { Sections = sections.MoveToConstant() };

        return new TablePage(pageStructure, height, origin);
    }

    /// <summary>
    /// Vertical flow moves down by page height plus gap; horizontal flow moves left or right by the
    /// table's visible width plus gap. Example: origin (0, 0), height 0.3, gap 0.05, Vertical gives
    /// (0, -0.35).
    /// </summary>
    private static Position2D NextPageOrigin(TablePage page, Distance width, PlacedTablePagination pagination) => pagination.PagesFlow switch
    {
        TablePagesFlow.Vertical => new(page.Origin.X, page.Origin.Y - (page.Height + pagination.PagesGap).Meter),
        TablePagesFlow.HorizontalLeft => new(page.Origin.X - (width + pagination.PagesGap).Meter, page.Origin.Y),
        TablePagesFlow.HorizontalRight => new(page.Origin.X + (width + pagination.PagesGap).Meter, page.Origin.Y),
        _ => throw new ArgumentOutOfRangeException(nameof(pagination), pagination.PagesFlow, message: null)
    };

    private static ConstantList<ConstantList<Distance>> RowHeightsOf(ConstantList<TableRenderSection> sections)
    {
        ConstantList<ConstantList<Distance>>.Builder allHeights = ConstantList.CreateBuilder<ConstantList<Distance>>(sections.Count);

        foreach (TableRenderSection section in sections)
        {
            ConstantList<Distance>.Builder heights = ConstantList.CreateBuilder<Distance>(section.Rows.Count);

            foreach (TableRenderRow row in section.Rows)
            {
                heights.Add(row.Height);
            }

            allHeights.Add(heights.MoveToConstant());
        }

        return allHeights.MoveToConstant();
    }

    /// <summary>
    /// A range's height sums its section's rows from FirstRowIndex to LastRowIndex inclusive.
    /// </summary>
    private static ConstantList<Distance> HeightsOf(ConstantList<TableRowRange> ranges, ConstantList<ConstantList<Distance>> rowHeights)
    {
        ConstantList<Distance>.Builder heights = ConstantList.CreateBuilder<Distance>(ranges.Count);

        foreach (TableRowRange range in ranges)
        {
            ConstantList<Distance> sectionHeights = rowHeights[range.SectionIndex];
            Distance height = Distance.Zero;

            for (int rowIndex = range.FirstRowIndex; rowIndex <= range.LastRowIndex; rowIndex++)
            {
                height += sectionHeights[rowIndex];
            }

            heights.Add(height);
        }

        return heights.MoveToConstant();
    }

    /// <summary>
    /// Half-open: sums indices from firstRangeIndex up to but not including endRangeIndex, and
    /// returns zero when they are equal.
    /// </summary>
    private static Distance Sum(ConstantList<Distance> rangeHeights, int firstRangeIndex, int endRangeIndex)
    {
        Distance total = Distance.Zero;

        for (int rangeIndex = firstRangeIndex; rangeIndex < endRangeIndex; rangeIndex++)
        {
            total += rangeHeights[rangeIndex];
        }

        return total;
    }

    private static int CountNonZeroHeightRanges(ConstantList<Distance> rangeHeights, int fromRangeIndex)
    {
        int count = 0;

        for (int rangeIndex = fromRangeIndex; rangeIndex < rangeHeights.Count; rangeIndex++)
        {
            if (!IsZero(rangeHeights[rangeIndex]))
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Skips zero-height ranges forward; requires a non-zero-height range at or after
    /// fromRangeIndex.
    /// </summary>
    private static int IndexOfFirstNonZeroHeightRange(ConstantList<Distance> rangeHeights, int fromRangeIndex)
    {
        int rangeIndex = fromRangeIndex;

        while (IsZero(rangeHeights[rangeIndex]))
        {
            rangeIndex++;
        }

        return rangeIndex;
    }

    /// <summary>
    /// Requires at least one non-zero-height range in the whole list.
    /// </summary>
    private static int IndexOfLastNonZeroHeightRange(ConstantList<Distance> rangeHeights)
    {
        int rangeIndex = rangeHeights.Count - 1;

        while (IsZero(rangeHeights[rangeIndex]))
        {
            rangeIndex--;
        }

        return rangeIndex;
    }

    /// <summary>
    /// A maxHeight of zero means no limit; otherwise a height up to Distance.Epsilon above
    /// maxHeight still fits.
    /// </summary>
    private static bool Fits(Distance height, Distance maxHeight)
        => IsZero(maxHeight) || height.LessThanOrEqual(maxHeight, Distance.Epsilon);

    /// <summary>
    /// Exact comparison with no epsilon, so any tiny positive height counts as content.
    /// </summary>
    private static bool IsZero(Distance height) => height.Equals(Distance.Zero);

    /// <summary>
    /// Holds both header/footer choices because which one applies is known only once the page is
    /// found to be the last or not.
    /// </summary>
    private readonly record struct PageRules(
        Distance MaxHeight, TablePageHeaderAndFooter HeaderAndFooterIfLast, TablePageHeaderAndFooter HeaderAndFooterIfNotLast);

    /// <summary>
    /// Covers ranges from FirstRangeIndex up to, but not including, EndRangeIndex.
    /// </summary>
    private readonly record struct PageContent(int FirstRangeIndex, int EndRangeIndex, TablePageHeaderAndFooter HeaderAndFooter);
}
