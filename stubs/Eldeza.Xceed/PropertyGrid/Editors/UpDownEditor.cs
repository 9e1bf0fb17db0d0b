// Stands in for UpDownEditor<TEditor, TType> of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using Eldeza.Xceed.Wpf.Toolkit.Primitives;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Binds the property value to the up-down input's value; a resolver may make it read-only, and it is disabled
    /// when read-only.
    /// </summary>
    public class UpDownEditor<TEditor, TType> : TypeEditor<TEditor> where TEditor : UpDownBase<TType>, new()
    {
        public bool IsReadOnly { get; set; }

        protected override void SetValueDependencyProperty() => SetValueProperty(UpDownBase<TType>.ValueProperty);

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            SetEditorWatermarkBinding(InputBase.WatermarkProperty, propertyItem);
            Editor!.IsEnabled = !IsReadOnly;
        }
    }
}
