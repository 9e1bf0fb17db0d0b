/*
 * Dialog code-behind that sets the shared view model as DataContext before InitializeComponent, so
 * the XAML bindings resolve against it as soon as they are created.
 */
using System.Windows;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes
{
    public sealed partial class CreateCalculationVolumeWindow
    {
        public CreateCalculationVolumeWindow(IConcurrentCreateCalculationVolumeViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel);

            DataContext = viewModel;

            InitializeComponent();
        }
    }
}
