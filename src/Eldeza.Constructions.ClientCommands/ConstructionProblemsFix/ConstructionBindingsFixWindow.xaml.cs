/*
 * Code-behind of the rebind dialog. The view model becomes the DataContext before
 * InitializeComponent, so bindings resolve against it as the window is built; FixWindowSizing
 * limits the opening height and keeps it fitted after loading.
 */
using System.Windows;
using JetBrains.Annotations;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix
{

    public sealed partial class ConstructionBindingsFixWindow
    {

        public ConstructionBindingsFixWindow([NotNull] ConstructionBindingsFixViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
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
