using System.Windows.Input;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.Windows.Input.ContextMenu;

/// <summary>
/// An item of a context menu: the text shown and the command it runs.
/// </summary>
public sealed class ContextMenuItem : IContextMenuItem
{
    /// <summary>
    /// Creates an item.
    /// </summary>
    /// <param name="name">The text shown.</param>
    /// <param name="command">The command run when the item is clicked.</param>
    public ContextMenuItem(string name, ICommand command)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(command);

        Name = name;
        Command = command;
    }

    /// <summary>
    /// The text shown.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// The command run when the item is clicked.
    /// </summary>
    public ICommand Command { get; }
}
