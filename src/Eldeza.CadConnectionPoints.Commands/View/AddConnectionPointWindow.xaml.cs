/*
 * Code-behind for the add-connection-point dialog, bound to the view model it is given.
 */
using Eldeza.CadConnectionPoints.Commands.ViewModels;

namespace Eldeza.CadConnectionPoints.Commands.View;

public sealed partial class AddConnectionPointWindow
{
    public AddConnectionPointWindow(IConcurrentAddConnectionPointViewModel addConnectionPointViewModel)
    {
        Guard.ThrowIf.Argument.IsNull(addConnectionPointViewModel);
        // Set before InitializeComponent so XAML bindings resolve against this view model.
        DataContext = addConnectionPointViewModel;
        InitializeComponent();
    }
}
