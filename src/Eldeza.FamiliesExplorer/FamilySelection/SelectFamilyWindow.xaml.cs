/*
 * Hosts the family picker and closes it with a positive result when the user clicks OK or
 * double-clicks a family.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Eldeza.FamiliesExplorer.TreeItems;
using Eldeza.WPF.Controls.MultiSelectTreeView;

namespace Eldeza.FamiliesExplorer.FamilySelection {
	using JetBrains.Annotations;
	using System.Windows;


	public sealed partial class SelectFamilyWindow : Window {
		public SelectFamilyWindow(ISelectFamilyViewModel viewModel) {
			Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
			InitializeComponent();
			DataContext = viewModel;
		}

		/// <summary>
		/// Only a double-click on an enabled family node confirms the dialog. Property nodes,
		/// category nodes and disabled families are ignored.
		/// </summary>
		private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e) {
			if (sender is MultiSelectTreeViewItem msti &&
					(msti.DataContext as FamilyTreeItem) is { IsEnabled: true }) {
				DialogResult = true;
				Close();
			}
		}

		/// <summary>
		/// Confirms the dialog; the caller reads the selected family from the view model.
		/// </summary>
		private void OnOkClick(object sender, RoutedEventArgs e) {
			DialogResult = true;
		}
	}
}
