using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;
using Eldeza.TemplateConfigurationTreeView;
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
            // The issues are read once with the profile; a constant list is no collection a binding can list.
            ProfileIssuesList.ItemsSource = viewModel.ProfileIssues.AsReadOnly();
        }

        /// <summary>
        /// The tree's selection is the view model's selected tree item (a tree view's selected item takes no binding).
        /// </summary>
        private void OnSelectedTreeItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((IConcurrentEditJointElementsSelectionProfileViewModel)DataContext).SelectedTreeItem = e.NewValue as ITemplateConfigurationTreeViewItem;
        }
    }
}
