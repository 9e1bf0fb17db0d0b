/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Eldeza.FamiliesExplorer.FamilySelection {
	public sealed partial class SelectGuaranteedOrAnyFamily : UserControl {
		public SelectGuaranteedOrAnyFamily() {
			InitializeComponent();
		}
	}
}
