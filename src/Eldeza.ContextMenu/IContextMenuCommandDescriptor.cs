using System.Drawing;

namespace Eldeza.ContextMenu;

/// <summary>
/// What a context menu command of items of type <typeparamref name="T"/> shows: its id, text, icon and place in the menu.
/// </summary>
public interface IContextMenuCommandDescriptor<T> where T : class
{
    /// <summary>
    /// The id the menu's sorting order knows the command by.
    /// </summary>
    string Id { get; }

    /// <summary>
    /// The text shown.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// The icon shown beside the text.
    /// </summary>
    Bitmap? Icon { get; }

    /// <summary>
    /// Where the command stands in the menu.
    /// </summary>
    ILocation Location { get; }
}
