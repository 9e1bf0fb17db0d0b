// Stands in for TypeEditor<T> of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Windows;
using System.Windows.Data;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Builds a control of type T, binds its value property to the property item's value (through the
    /// value converter) and its tooltip to the value (through the tooltip converter).
    /// </summary>
    public abstract class TypeEditor<T> : ITypeEditor where T : FrameworkElement, new()
    {
        /// <summary>
        /// Builds the control for one property item: ResolveEditor creates a T, lets the subclass
        /// pick the bound property through SetValueProperty, and applies the subclass's control
        /// settings. It then binds that property two-way to the item's Value, and the tooltip
        /// one-way to Value, each through an optional converter. Choosing the property comes first
        /// because the binding step reads ValueProperty.
        /// </summary>
        protected T? Editor { get; private set; }

        protected DependencyProperty? ValueProperty { get; private set; }

        public virtual FrameworkElement ResolveEditor(PropertyItem propertyItem, Type propertyType,
            PropertyGridEditorResolver propertyGridEditorResolver)
        {
            Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
            Editor = CreateEditor();
            SetValueDependencyProperty();
            SetControlProperties(propertyItem);
            ResolveValueBinding(propertyItem, propertyType, propertyGridEditorResolver);
            return Editor;
        }

        protected virtual T CreateEditor() => new T();

        /// <summary>
        /// Picks the editor's property that the value binds to (<see cref="SetValueProperty"/>).
        /// </summary>
        protected abstract void SetValueDependencyProperty();

        protected void SetValueProperty(DependencyProperty valueProperty)
        {
            Guard.ThrowIf.Argument.IsNull(valueProperty, nameof(valueProperty));
            ValueProperty = valueProperty;
        }

        protected virtual void SetControlProperties(PropertyItem propertyItem)
        {
        }

        protected virtual void ResolveValueBinding(PropertyItem propertyItem, Type propertyType,
            PropertyGridEditorResolver propertyGridEditorResolver)
        {
            Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
            Guard.ThrowIf.Field.IsNull(Editor);
            Guard.ThrowIf.Field.IsNull(ValueProperty);
            BindingOperations.SetBinding(Editor, ValueProperty, new Binding(nameof(PropertyItem.Value))
            {
                Source = propertyItem,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = CreateValueConverter()
            });
            BindingOperations.SetBinding(Editor, FrameworkElement.ToolTipProperty, new Binding(nameof(PropertyItem.Value))
            {
                Source = propertyItem,
                Mode = BindingMode.OneWay,
                Converter = CreateTooltipConverter()
            });
        }

        protected void SetEditorWatermarkBinding(DependencyProperty watermarkProperty, PropertyItem propertyItem)
        {
            Guard.ThrowIf.Argument.IsNull(watermarkProperty, nameof(watermarkProperty));
            Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
            Guard.ThrowIf.Field.IsNull(Editor);
            BindingOperations.SetBinding(Editor, watermarkProperty,
                new Binding(nameof(PropertyItem.Watermark)) { Source = propertyItem, Mode = BindingMode.OneWay });
        }

        protected virtual IValueConverter? CreateValueConverter() => null;

        protected virtual IValueConverter? CreateTooltipConverter() => null;
    }
}
