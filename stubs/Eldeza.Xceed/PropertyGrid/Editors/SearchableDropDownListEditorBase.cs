// Stands in for SearchableDropDownListEditorBase of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Picks the value from a searchable drop-down list: the items the editor gives, each shown as the display text
    /// converter's text in the editor's item container style, searched by the property <see cref="FilterMemberPath"/>
    /// names.
    /// </summary>
    public abstract class SearchableDropDownListEditorBase : TypeEditor<SearchableDropDownList.SearchableDropDownList>
    {
        protected abstract string FilterMemberPath { get; }

        protected abstract IEnumerable ItemsSource { get; }

        protected abstract IValueConverter DisplayTextConverter { get; }

        protected virtual Style? ItemContainerStyle => null;

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            Guard.ThrowIf.Field.IsNull(Editor);
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding { Converter = DisplayTextConverter });
            Editor.ItemTemplate = new DataTemplate { VisualTree = text };
            Editor.ItemContainerStyle = ItemContainerStyle;
            Editor.FilterMemberPath = FilterMemberPath;
            Editor.ItemsSource = ItemsSource;
        }
    }
}
