// Stands in for CheckComboBox of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Collections.Generic;
using System.Windows;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;

namespace Eldeza.Xceed.Wpf.Toolkit.CheckComboBox.Implementation
{
    /// <summary>
    /// A drop-down of check boxes; its text joins the shown texts of the checked items with the
    /// delimiter, and its watermark shows while none is checked.
    /// </summary>
    public class CheckComboBox : Selector
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            nameof(Watermark), typeof(object), typeof(CheckComboBox));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(CheckComboBox), new PropertyMetadata(string.Empty));

        public object? Watermark
        {
            get => GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            private set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// Shows the "select all" check box above the items.
        /// </summary>
        public bool IsSelectAllActive { get; set; }

        public bool IsReadOnly { get; set; }

        protected override void OnSelectionUpdated() => Text = string.Join(Delimiter, OrderSelectedTexts(SelectedTexts));

        protected virtual IEnumerable<object> OrderSelectedTexts(IReadOnlyList<object> selectedTexts) => selectedTexts;
    }
}
