using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace Eldeza.ContextMenu;

/// <summary>
/// What a context menu command does with the selected items of type <typeparamref name="T"/>.
/// </summary>
public interface IContextMenuCommandExecutor<T> where T : class
{
    /// <summary>
    /// Whether the command applies to the selected items; a command that does not is left out of the menu.
    /// </summary>
    bool CanExecute(IReadOnlyList<T> items);

    /// <summary>
    /// Runs the command on the selected items.
    /// </summary>
    /// <param name="items">The selected items.</param>
    /// <param name="parent">The window the menu was opened in.</param>
    Task ExecuteAsync(IReadOnlyList<T> items, Window? parent);
}
