using System.Collections.Generic;
using System.Drawing;

namespace Eldeza.Windows.Input.ContextMenu;

/// <summary>
/// An item of a context menu that may hold a submenu: a command, a submenu (a command of none), or a separator.
/// </summary>
public sealed class ContextMenuItemWithSubMenu
{
    private readonly List<ContextMenuItemWithSubMenu> _subMenu = new();

    /// <summary>
    /// Creates an item.
    /// </summary>
    /// <param name="name">The text shown.</param>
    /// <param name="command">The command run when the item is clicked; none for a submenu.</param>
    /// <param name="icon">The icon shown beside the text.</param>
    public ContextMenuItemWithSubMenu(string name, ICommandInvalidatable? command, Bitmap? icon)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        Name = name;
        Command = command;
        Icon = icon;
    }

    private ContextMenuItemWithSubMenu()
    {
        Name = string.Empty;
        IsSeparator = true;
    }

    /// <summary>
    /// The text shown.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// The command run when the item is clicked.
    /// </summary>
    public ICommandInvalidatable? Command { get; }

    /// <summary>
    /// The icon shown beside the text.
    /// </summary>
    public Bitmap? Icon { get; }

    /// <summary>
    /// Whether the item is a separator line between groups of items.
    /// </summary>
    public bool IsSeparator { get; }

    /// <summary>
    /// The submenu's items, in the order they were added.
    /// </summary>
    public IReadOnlyList<ContextMenuItemWithSubMenu> SubMenu => _subMenu;

    /// <summary>
    /// Adds an item at the end of the submenu.
    /// </summary>
    public void AddSubMenu(ContextMenuItemWithSubMenu item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        _subMenu.Add(item);
    }

    /// <summary>
    /// Creates a separator.
    /// </summary>
    public static ContextMenuItemWithSubMenu CreateSeparator() => new();
}
