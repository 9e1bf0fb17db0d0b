// Stands in for the XAML namespace of the maker's copy of the Xceed WPF toolkit: the toolkit maps its controls'
// namespaces to http://schemas.xceed.com/wpf/xaml/toolkit, which the plug-in's XAML names.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Eldeza.Xceed.Wpf.Toolkit.WatermarkTextBox.Implementation")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Eldeza.Xceed.Wpf.Toolkit.WatermarkComboBox.Implementation")]
