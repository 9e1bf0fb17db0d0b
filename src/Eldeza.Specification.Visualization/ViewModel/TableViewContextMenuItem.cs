using System.Drawing;
using System.Windows.Input;

namespace Eldeza.Specification.Visualization.ViewModel;

/// <summary>
/// Описывает пункт контекстного меню списочной формы.
/// </summary>
public sealed class TableViewContextMenuItem
{
    /// <summary>
    /// Инициализирует объект параметрами по умолчанию.
    /// </summary>
    /// <param name="name">Наименование пункта меню.</param>
    /// <param name="icon">Изображение пункта меню.</param>
    /// <param name="command">Команда, вызываемая при выборе пункта меню.</param>
    public TableViewContextMenuItem(string name, Bitmap icon, ICommand command)
    {
        // All three arguments are required, so a menu item is never built without a caption, image
        // or command.
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        Guard.ThrowIf.Argument.IsNull(icon, nameof(icon));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));

        Name = name;
        // The Bitmap is stored as given and is not copied or disposed here, so the caller must
        // keep it alive while the menu item is in use.
        Icon = icon;
        Command = command;
    }

    /// <summary>
    /// Определяет наименование пункта меню.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Определяет изображение пункта меню.
    /// </summary>
    public Bitmap Icon { get; }

    /// <summary>
    /// Определяет команду, вызываемую при выборе пункта меню.
    /// </summary>
    public ICommand Command { get; }
}
