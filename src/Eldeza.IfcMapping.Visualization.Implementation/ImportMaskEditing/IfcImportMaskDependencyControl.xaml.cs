/*
 * Code-behind for a control showing one dependency. Once loaded, it fills its property-set,
 * property-name and property-type lists, each with the single value taken from its
 * IfcImportMaskDependencyViewModel data context.
 */
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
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
            // If the data context is not that view model, the handler stays subscribed and runs
            // again on the next Loaded event.
            if (DataContext is not IfcImportMaskDependencyViewModel viewModel)
            {
                return;
            }

            PropertySetComboBox.ItemsSource = new[] { viewModel.IfcPropertySetName };
            PropertyNameComboBox.ItemsSource = new[] { viewModel.IfcPropertyName };
            PropertyTypeDropDown.SetCurrentValue(
                Xceed.Wpf.Toolkit.SearchableDropDownList.SearchableDropDownList.ItemsSourceProperty,
                new IfcMappingEldezaPropertyTypeInfo[] { viewModel.PropertyType });

            // Unsubscribing after the first fill stops later Loaded events from refilling the
            // lists.
            Loaded -= OnLoaded;
        }
    }
}
