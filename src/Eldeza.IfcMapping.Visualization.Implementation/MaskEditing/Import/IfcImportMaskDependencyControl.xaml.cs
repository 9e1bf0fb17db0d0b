/*
 * Fills each of the row's three drop-downs once, on first load, with the single value held by its
 * IfcImportMaskDependencyViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using Eldeza.Xceed.Wpf.Toolkit.SearchableDropDownList;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;

/// <summary>
/// Interaction logic for IfcImportMaskDependencyControl.xaml
/// </summary>
internal sealed partial class IfcImportMaskDependencyControl : UserControl
{
	public IfcImportMaskDependencyControl()
	{
		InitializeComponent();
		Loaded += OnLoaded;
	}

	private void OnLoaded(object sender, RoutedEventArgs e)
	{
		// With any other data context the handler stays attached and tries again on the next
		// Loaded.
		if (DataContext is not IfcImportMaskDependencyViewModel viewModel)
		{
			return;
		}

		PropertySetComboBox.ItemsSource = new string[] { viewModel.IfcPropertySetName };
		PropertyNameComboBox.ItemsSource = new string[] { viewModel.IfcPropertyName };
		PropertyTypeDropDown.SetCurrentValue(SearchableDropDownList.ItemsSourceProperty, new IfcMappingEldezaPropertyTypeInfo[] { viewModel.PropertyType });
		// Detaching after a fill keeps later Loaded events from rebuilding the item sources.
		Loaded -= OnLoaded;
	}
}
