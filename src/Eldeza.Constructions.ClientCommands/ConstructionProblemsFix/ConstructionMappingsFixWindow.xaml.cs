/*
 * Dialog window bound to the fix view model; it caps its height at creation and, once loaded,
 * hands sizing back to the user.
 */
using System.Windows;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix
{
    public sealed partial class ConstructionMappingsFixWindow : Window
    {
        public ConstructionMappingsFixWindow(ConstructionMappingsFixViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            // Set before InitializeComponent so bindings resolve against the view model as the
            // markup loads.
            DataContext = viewModel;
            InitializeComponent();

            FixWindowSizing.LimitOpeningHeight(this);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            FixWindowSizing.KeepFittedHeightAfterLoading(this);
        }
    }
}
