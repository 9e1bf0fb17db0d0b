/*
 * Code-behind for the add-room window that builds the XAML content and binds it to the supplied
 * view model.
 */
using System.Windows;
using Eldeza.CadRoom.Commands.ViewModels;

namespace Eldeza.CadRoom.Commands.Views;

/// <summary>
///     Interaction logic for AddRoomWindow.xaml
/// </summary>
public sealed partial class AddRoomWindow
{
    public AddRoomWindow(IConcurrentAddRoomViewModel addRoomViewModel)
    {
        Guard.ThrowIf.Argument.IsNull(addRoomViewModel, nameof(addRoomViewModel));

        InitializeComponent();
        // Set after InitializeComponent, so the XAML bindings resolve against this view model.
        DataContext = addRoomViewModel;
    }
}
