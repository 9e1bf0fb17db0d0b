/*
 * Creates placed table page fillers. Every filler shares the injected paginator, rebuilder and
 * drawn-heights store, and each one gets its own DrawnRowHeightsMeasurer built on that same
 * rebuilder and store.
 */
using Prisarix.Common.Guard;

namespace Eldeza.CadTableView;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPlacedTablePagesFillerFactory : IConcurrentPlacedTablePagesFillerFactory
{
    private readonly IConcurrentTablePaginator _paginator;
    private readonly IConcurrentMcTableRebuilder _rebuilder;
    private readonly IConcurrentTableDrawnHeightsStore _heightsStore;

    public ConcurrentPlacedTablePagesFillerFactory(IConcurrentTablePaginator paginator, IConcurrentMcTableRebuilder rebuilder, IConcurrentTableDrawnHeightsStore heightsStore)
    {
        Guard.ThrowIf.Argument.IsNull(paginator);
        Guard.ThrowIf.Argument.IsNull(rebuilder);
        Guard.ThrowIf.Argument.IsNull(heightsStore);

        _paginator = paginator;
        _rebuilder = rebuilder;
        _heightsStore = heightsStore;
    }

    public IPlacedTablePagesFiller Create()
    {
        // A new measurer per filler means measurer state is never shared between fillers, while
        // cached heights still are, through the common store.
        return new PlacedTablePagesFiller(_paginator, _rebuilder, new DrawnRowHeightsMeasurer(_rebuilder, _heightsStore));
    }
}
