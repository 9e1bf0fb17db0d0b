// Stands in for SearchableDropDownList of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.Xceed.Wpf.Toolkit.SearchableDropDownList
{
    /// <summary>
    /// A drop-down list the user searches by typing; the typed text is matched against the items'
    /// property that <see cref="FilterMemberPath"/> names.
    /// </summary>
    public class SearchableDropDownList : ComboBox
    {
        public static readonly DependencyProperty FilterMemberPathProperty = DependencyProperty.Register(
            nameof(FilterMemberPath), typeof(string), typeof(SearchableDropDownList),
            new PropertyMetadata(string.Empty, (control, args) => TextSearch.SetTextPath(control, (string)args.NewValue)));

        public string FilterMemberPath
        {
            get => (string)GetValue(FilterMemberPathProperty);
            set => SetValue(FilterMemberPathProperty, value);
        }
    }
}
