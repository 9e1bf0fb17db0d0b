// Stands in for Selector of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.Xceed.Wpf.Toolkit.Primitives
{
    /// <summary>
    /// A list of items of which several are selected: an item is selected while its value (the
    /// property named by <see cref="ValueMemberPath"/>) is in <see cref="SelectedValues"/>, and its
    /// property named by <see cref="SelectedMemberPath"/> is kept in step.
    /// </summary>
    public abstract class Selector : ItemsControl
    {
        public static readonly DependencyProperty SelectedValuesProperty = DependencyProperty.Register(
            nameof(SelectedValues), typeof(IList), typeof(Selector),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, _) => ((Selector)d).UpdateSelection()));

        public static readonly DependencyProperty DelimiterProperty = DependencyProperty.Register(
            nameof(Delimiter), typeof(string), typeof(Selector), new PropertyMetadata(","));

        public IList? SelectedValues
        {
            get => (IList?)GetValue(SelectedValuesProperty);
            set => SetValue(SelectedValuesProperty, value);
        }

        public string Delimiter
        {
            get => (string)GetValue(DelimiterProperty);
            set => SetValue(DelimiterProperty, value);
        }

        public string? ValueMemberPath { get; set; }

        public string? SelectedMemberPath { get; set; }

        /// <summary>
        /// The shown texts (the property named by DisplayMemberPath) of the selected items, in item order.
        /// </summary>
        protected IReadOnlyList<object> SelectedTexts { get; private set; } = new List<object>();

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            UpdateSelection();
        }

        /// <summary>
        /// Called once the selected items are known again.
        /// </summary>
        protected abstract void OnSelectionUpdated();

        private void UpdateSelection()
        {
            var selectedValues = SelectedValues?.Cast<object>().ToList() ?? new List<object>();
            var texts = new List<object>();
            foreach (var item in Items)
            {
                var isSelected = selectedValues.Contains(GetMember(item, ValueMemberPath));
                if (!string.IsNullOrEmpty(SelectedMemberPath))
                {
                    item.GetType().GetProperty(SelectedMemberPath)?.SetValue(item, isSelected);
                }

                if (isSelected)
                {
                    texts.Add(GetMember(item, DisplayMemberPath) ?? string.Empty);
                }
            }

            SelectedTexts = texts;
            OnSelectionUpdated();
        }

        private static object? GetMember(object item, string? path) =>
            string.IsNullOrEmpty(path) ? item : item.GetType().GetProperty(path)?.GetValue(item);
    }
}
