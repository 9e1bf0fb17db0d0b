/*
 * Drives a searchable drop-down for choosing an IfcClassEntry value of a property description. The
 * list starts as the property's valid range, sorted by class full name in natural,
 * case-insensitive order. UpdateItems runs again whenever the valid range or the value changes.
 * Each run drops entries that have left the range and appends the current value if it is missing,
 * so the selected value stays listed even when it is out of range. The base editor binds the value
 * to the drop-down's SelectedItem and filters by FullName, and one converter supplies both the
 * display text and the tooltip.
 */
using System;
using Prisarix.Common.Guard;
using Eldeza.PropertyPage.Interfaces;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Eldeza.IfcMapping.Visualization.Implementation.Editors.Converters;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Extensions;
using NaturalSort.Extension;

#nullable enable

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors
{
    internal sealed class IfcClassEntryEditor : SearchableDropDownListEditorBase
    {
        private readonly IPropertyDescription _propertyDescription;
        /// <summary>
        /// Snapshot of the valid range taken at construction; UpdateItems reads the range afresh
        /// each time instead of using this.
        /// </summary>
        private readonly ConstantSet<IfcClassEntry> _validEntries;
        private readonly IfcClassEntryToStringConverter _toStringConverter = new();
        private readonly ObservableCollection<IfcClassEntry> _items = new();
        private readonly IComparer<IfcClassInfo> _comparer = new IfcClassInfoComparer();

        public IfcClassEntryEditor(IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull<IPropertyDescription>(propertyDescription, "propertyDescription");
            _propertyDescription = propertyDescription;
            _validEntries = global::Eldeza.PropertyPage.Interfaces.PropertyDescriptionExtensions.CastRangeValidValuesOrThrow<IfcClassEntry>(_propertyDescription).ToConstantSet<IfcClassEntry>();
            // Sorted by Info through the natural-order comparer. Entries that UpdateItems appends
            // later go to the end, not into sorted position.
            _items.AddRange(_validEntries.AsEnumerable().OrderBy((IfcClassEntry entry) => { return entry.Info; }, _comparer));
            // Appends the current value if it is not part of the initial range; nothing is removed
            // yet because the list was just built from that range.
            UpdateItems();
            ((IRangeValidValuesChanged)propertyDescription).RangeValidValuesChanged += delegate (object? _, EventArgs _)
            {
                UpdateItems();
            };
            ((IValueChanged)propertyDescription).ValueChanged += delegate (object? _, EventArgs _)
            {
                UpdateItems();
            };
        }

        protected override string FilterMemberPath
        {
            get
            {
                return "FullName";
            }
        }

        protected override IEnumerable ItemsSource
        {
            get
            {
                return _items;
            }
        }

        protected override IValueConverter DisplayTextConverter
        {
            get
            {
                return _toStringConverter;
            }
        }

        protected override Style ItemContainerStyle
        {
            get
            {
                // A new style is built on every read. Each ListBoxItem's IsEnabled is bound to the
                // item's IsEnabled property, so an entry can be shown greyed out.
                return CreateItemContainerStyle();
            }
        }

        private void UpdateItems()
        {
            object value = _propertyDescription.GetValue();
            IfcClassEntry? currentEntry = value as IfcClassEntry;
            // When the value is null or not an IfcClassEntry, the list is left as it is, including
            // entries that are no longer in range.
            if (currentEntry == null)
            {
                return;
            }

            ConstantSet<IfcClassEntry> validEntries = global::Eldeza.PropertyPage.Interfaces.PropertyDescriptionExtensions.CastRangeValidValuesOrThrow<IfcClassEntry>(_propertyDescription).ToConstantSet<IfcClassEntry>();
            // ToList copies the matches first, because removing from the ObservableCollection
            // while enumerating it would throw. Entries are only ever removed here; ones that join
            // the range later are not added, except the current value.
            foreach (IfcClassEntry notInValidEntry in _items.Where((IfcClassEntry it) => !validEntries.Contains(it)).ToList())
            {
                _items.Remove(notInValidEntry);
            }

            // Example: the range shrinks from {A,B,C} to {A,B} while C is selected; C is removed
            // above and then appended back at the end.
            if (!_items.Contains(currentEntry))
            {
                _items.Add(currentEntry);
            }
        }

        private static Style CreateItemContainerStyle()
        {
            Style style = new Style(typeof(ListBoxItem));
            style.Setters.Add(new Setter(ListBoxItem.IsEnabledProperty, new Binding("IsEnabled")));
            return style;
        }

        protected override IValueConverter CreateTooltipConverter()
        {
            return _toStringConverter;
        }

        protected override void SetValueDependencyProperty()
        {
            SetValueProperty(global::Eldeza.Xceed.Wpf.Toolkit.SearchableDropDownList.SearchableDropDownList.SelectedItemProperty);
        }
    }
    internal sealed class IfcClassInfoComparer : IComparer<IfcClassInfo>
    {
        /// <summary>
        /// Orders by FullName in natural order, ignoring case, so "IfcWall2" sorts before
        /// "IfcWall10"; null sorts before any non-null value.
        /// </summary>
        public int Compare(IfcClassInfo? x, IfcClassInfo? y)
        {
            // Covers both arguments being null as well as the same instance.
            if (x == y)
            {
                return 0;
            }

            if (y == null)
            {
                return 1;
            }

            if (x == null)
            {
                return -1;
            }

            return _comparer.Compare(x.FullName, y.FullName);
        }
        private readonly NaturalSortComparer _comparer = new(StringComparison.OrdinalIgnoreCase);
    }
}
