// Stands in for ChartEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.Xceed.Wpf.Toolkit.ChartCollectionGridEditor
{
    /// <summary>
    /// Edits a collection as its points in a text box, one point a line (the X value, then the Y value; the tooltip
    /// names the axes): the collection's elements are shown by their text, and when the box loses focus each typed
    /// line is a point whose values are valid where the number reads and its axis takes it, which the parameters'
    /// converter turns into the collection's objects that become the value. It draws no chart and opens no window.
    /// Read-only when <see cref="IsReadOnly"/>.
    /// </summary>
    public sealed class ChartEditor : TypeEditor<TextBox>
    {
        private readonly ChartEditorParameters _parameters;

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The modal window service is the plug-in's (Eldeza.Core.Wpf's <c>IModalWindowService</c>, built above this stand-in);
        /// the stand-in opens no window with it.
        /// </summary>
        public ChartEditor(ChartEditorParameters parameters, object modalWindowService)
        {
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            _parameters = parameters;
        }

        protected override void SetValueDependencyProperty() => SetValueProperty(TextBox.TextProperty);

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            Guard.ThrowIf.Field.IsNull(Editor);
            Editor.AcceptsReturn = true;
            Editor.ToolTip = _parameters.XAxis.Title + " " + _parameters.YAxis.Title;
            Editor.IsReadOnly = IsReadOnly;
        }

        /// <summary>
        /// The points are read when the box loses focus, not at each key.
        /// </summary>
        protected override void ResolveValueBinding(PropertyItem propertyItem, Type propertyType,
            PropertyGridEditorResolver propertyGridEditorResolver)
        {
            Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
            Guard.ThrowIf.Field.IsNull(Editor);
            BindingOperations.SetBinding(Editor, TextBox.TextProperty, new Binding(nameof(PropertyItem.Value))
            {
                Source = propertyItem,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                Converter = new PointsConverter(_parameters)
            });
        }

        private sealed class PointsConverter : IValueConverter
        {
            private readonly ChartEditorParameters _parameters;

            public PointsConverter(ChartEditorParameters parameters) => _parameters = parameters;

            public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                value is IEnumerable elements
                    ? string.Join(Environment.NewLine, elements.Cast<object?>().Select(element => element?.ToString()))
                    : string.Empty;

            public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
                _parameters.ChartConverter.ConvertToCollectionObjects((value as string)?
                    .Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                    .Select(line => ReadPoint(line, culture))
                    .ToList());

            private ValidatablePoint ReadPoint(string line, CultureInfo culture)
            {
                var numbers = line.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
                return new ValidatablePoint(ReadValue(numbers, 0, _parameters.XAxis.IsValid, culture),
                    ReadValue(numbers, 1, _parameters.YAxis.IsValid, culture));
            }

            private static ValidatableValue ReadValue(string[] numbers, int index, Func<double, bool> isValid,
                CultureInfo culture) =>
                numbers.Length == 2 && double.TryParse(numbers[index], NumberStyles.Float, culture, out var number)
                    ? new ValidatableValue(number, isValid(number))
                    : new ValidatableValue(0d, false);
        }
    }
}
