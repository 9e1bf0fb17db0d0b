/*
 * Event arguments carrying one table view id, fixed at construction.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Specification;

public sealed class TableViewOpenedEventArgs(ViewId tableViewId) : EventArgs
{
    public ViewId TableViewId { get; } = tableViewId;
}
