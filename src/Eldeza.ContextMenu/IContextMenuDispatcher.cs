using System.Collections.Generic;
using Eldeza.Windows.Input.ContextMenu;

namespace Eldeza.ContextMenu;

/// <summary>
/// Builds the context menu for selected items of type <typeparamref name="T"/>.
/// </summary>
public interface IContextMenuDispatcher<T> where T : class
{
    /// <summary>
    /// The menu's top-level items for the selected items.
    /// </summary>
    IReadOnlyList<ContextMenuItemWithSubMenu> GetMenuItems(IReadOnlyList<T> items);
}
