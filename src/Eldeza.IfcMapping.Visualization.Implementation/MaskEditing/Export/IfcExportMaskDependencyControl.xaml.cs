/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;
namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
internal sealed partial class IfcExportMaskDependencyControl : UserControl {
	public IfcExportMaskDependencyControl() {
		InitializeComponent();
	}
}
