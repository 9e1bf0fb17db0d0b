/*
 * Code-behind that sets DataContext to the dependent-field view model before InitializeComponent,
 * so bindings find it from the start.
 */
namespace Eldeza.PropertyPage.FormulaEditing.Views;

public sealed partial class DependentFieldSettingWindow
{
    public DependentFieldSettingWindow(Eldeza.PropertyPage.FormulaEditing.ViewModels.IConcurrentDependentFieldSettingViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);
        DataContext = viewModel;
        InitializeComponent();
    }
}
