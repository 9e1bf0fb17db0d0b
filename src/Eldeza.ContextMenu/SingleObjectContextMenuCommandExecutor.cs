/*
 * Base executor for commands that act on exactly one selected item. A selection of any other size,
 * including an empty one, is never executable. ExecuteAsync enforces the single-item precondition
 * before handing the item to the derived class.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Prisarix.Common.Guard;

namespace Eldeza.ContextMenu;

public abstract class SingleObjectContextMenuCommandExecutor<T> : IContextMenuCommandExecutor<T> where T : class
{
    public bool CanExecute(IReadOnlyList<T> items)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));

        return items.Count == 1 && CanExecute(items[0]);
    }

    public Task ExecuteAsync(IReadOnlyList<T> items, Window? parent)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        Guard.ThrowIf.Precondition.Failed(items.Count == 1, "items.Count != 1");
        return ExecuteAsync(items[0],parent);
    }

    protected abstract bool CanExecute(T item);
    protected abstract Task ExecuteAsync(T item, Window? parent);
}
