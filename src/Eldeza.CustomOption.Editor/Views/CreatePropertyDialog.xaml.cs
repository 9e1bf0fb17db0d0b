using System.Windows;
using Eldeza.CustomOption.Editor.ViewModels;

namespace Eldeza.CustomOption.Editor;

/// <summary>
/// The dialog that picks the type of a new property; closed by its button it accepts the chosen type.
/// </summary>
public sealed partial class CreatePropertyDialog
{
    public CreatePropertyDialog(IPropertyCreatorViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        DataContext = viewModel;
        InitializeComponent();
    }

    private void OnOkClick(object sender, RoutedEventArgs e) => DialogResult = true;
}
