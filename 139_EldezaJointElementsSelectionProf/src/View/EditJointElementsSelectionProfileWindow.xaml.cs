using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile.Visualization.View
{
    /// <summary>
    /// Interaction logic for EditJointElementsSelectionProfileWindow.xaml
    /// </summary>
    public sealed partial class EditJointElementsSelectionProfileWindow: Window
    {
        public EditJointElementsSelectionProfileWindow(IConcurrentEditJointElementsSelectionProfileViewModel viewModel)
        {
            // The view model is required up front because every binding in the window resolves
            // against it; a null here would leave the panel silently empty.
            ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
