/*
 * Factory contract whose Create returns an IPlacedTablePagesFiller to its caller.
 */
namespace Eldeza.CadTableView;
internal interface IConcurrentPlacedTablePagesFillerFactory
{
    IPlacedTablePagesFiller Create();
}
