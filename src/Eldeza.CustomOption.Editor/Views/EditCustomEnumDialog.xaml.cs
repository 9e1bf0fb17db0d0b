using System.Windows;
using Eldeza.CustomOption.Editor.ViewModels;

namespace Eldeza.CustomOption.Editor;

/// <summary>
/// The dialog that edits a custom enumeration's values; its button accepts them only while they
/// raise no error.
/// </summary>
public sealed partial class EditCustomEnumDialog
{
    private readonly IEditCustomEnumViewModel _viewModel;

    public EditCustomEnumDialog(IEditCustomEnumViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        _viewModel = viewModel;
        DataContext = viewModel;
        InitializeComponent();
    }

    private void OnOkClick(object sender, RoutedEventArgs e)
    {
        if (string.IsNullOrEmpty(_viewModel.ErrorText))
        {
            DialogResult = true;
        }
    }
}
