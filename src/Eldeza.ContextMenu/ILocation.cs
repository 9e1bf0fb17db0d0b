using System.Collections.Generic;
using System.Drawing;

namespace Eldeza.ContextMenu;

/// <summary>
/// Where a context menu command stands: the path of submenus from the menu's top.
/// </summary>
public interface ILocation
{
    /// <summary>
    /// The icon of the submenu the path creates.
    /// </summary>
    Bitmap? Icon { get; }

    /// <summary>
    /// The names of the submenus, from the top; none for the top level.
    /// </summary>
    IReadOnlyList<string> Names { get; }
}
