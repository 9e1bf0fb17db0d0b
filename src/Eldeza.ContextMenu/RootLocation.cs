/*
 * A location with no names and no icon, so commands using it appear at the menu's top level.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Eldeza.ContextMenu;

public sealed class RootLocation : ILocation
{
    public Bitmap? Icon { get; } = null;
    public IReadOnlyList<string> Names { get; } = new List<string>();
}
