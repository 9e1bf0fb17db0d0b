using System.Windows;

namespace Eldeza.PropertyPage.Gui.PropertyGrid;

/// <summary>
/// A window showing a property grid's description under the given title. Written from its caller (Eldeza.CadProjectDemo.Commands's
/// RepeatAlongAxisCadCommand, which shows the repeaters it made).
/// </summary>
public sealed partial class SpecificPropertyGridEditor : Window
{
    public SpecificPropertyGridEditor(IConcurrentPropertyGridViewModel viewModel, string title)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);
        Guard.ThrowIf.Argument.IsNull(title);

        InitializeComponent();
        DataContext = viewModel;
        Title = title;
    }
}
