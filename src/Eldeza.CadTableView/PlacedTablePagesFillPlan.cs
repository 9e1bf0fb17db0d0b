/*
 * Works out, page by page, what must happen to the tables already placed in the drawing when a
 * table is laid out again as a new list of pages. Create pairs each new page with the applied page
 * at the same index and picks a change for it: Create, Refill, Move or None. Applied pages beyond
 * the new page count become tables to erase. The record only carries the two resulting lists.
 */
using System.Runtime.CompilerServices;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadTableView;

internal sealed record PlacedTablePagesFillPlan
{
    public PlacedTablePagesFillPlan(
        ConstantList<PlacedTablePageEdit> PageEdits,
        ConstantList<ObjectId> TablesToErase)
    {
        this.PageEdits = PageEdits;
        this.TablesToErase = TablesToErase;
    }

    public ConstantList<PlacedTablePageEdit> PageEdits { get; init; }

    public ConstantList<ObjectId> TablesToErase { get; init; }

    public void Deconstruct(
        out ConstantList<PlacedTablePageEdit> PageEdits,
        out ConstantList<ObjectId> TablesToErase)
    {
        PageEdits = this.PageEdits;
        TablesToErase = this.TablesToErase;
    }

    public static PlacedTablePagesFillPlan Create(
        ConstantList<PlacedTableAppliedPage> appliedPages,
        ConstantList<TablePage> pages)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(appliedPages.IsValid, nameof(appliedPages));
        Guard.ThrowIf.Argument.IsStructNotInitialized(pages.IsValid, nameof(pages));

        var edits = ConstantList.CreateBuilder<PlacedTablePageEdit>(pages.Count);
        for (int i = 0; i < pages.Count; ++i)
        {
            var page = pages[i];
            // A page past the end of the applied pages has no table yet, so it gets ObjectId.Null
            // and Create. For example, 3 pages and 2 applied pages compare pages 0 and 1 and
            // create page 2.
            if (i < appliedPages.Count)
            {
                var appliedPage = appliedPages[i];
                edits.Add(new(
                    Page: page,
                    Table: appliedPage.Table,
                    Change: SelectChange(appliedPage.Page, page)));
            }
            else
            {
                edits.Add(new(
                    Page: page,
                    Table: ObjectId.Null,
                    Change: PlacedTablePageChange.Create));
            }
        }

        var tablesToErase = ConstantList.CreateBuilder<ObjectId>(0);
        // Applied pages left over past the new page count are erased. For example, 2 pages and 4
        // applied pages erase the tables at index 2 and 3. If there are no more applied pages than
        // pages, the list stays empty.
        for (int i = pages.Count; i < appliedPages.Count; ++i)
            tablesToErase.Add(appliedPages[i].Table);

        return new(edits.MoveToConstant(), tablesToErase.MoveToConstant());
    }

    private static PlacedTablePageChange SelectChange(
        TablePage? appliedPage,
        TablePage page)
    {
        // A missing applied page or any structure difference forces Refill. Origin is compared
        // only when the structures match, so a page whose structure and origin both changed gets
        // Refill, not Move.
        if (appliedPage is null
            || !TableRenderStructureEquality.AreEqual(appliedPage.Structure, page.Structure))
        {
            return PlacedTablePageChange.Refill;
        }

        return appliedPage.Origin.Equals(page.Origin)
            ? PlacedTablePageChange.None
            : PlacedTablePageChange.Move;
    }
}
