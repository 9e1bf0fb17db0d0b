// Stands in for UpDownEditor<TEditor, TType> of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using Eldeza.Xceed.Wpf.Toolkit.Primitives;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Binds the property value to the up-down input's value.
    /// </summary>
    public class UpDownEditor<TEditor, TType> : TypeEditor<TEditor> where TEditor : UpDownBase<TType>, new()
    {
        protected override void SetValueDependencyProperty() => SetValueProperty(UpDownBase<TType>.ValueProperty);

        protected override void SetControlProperties(PropertyItem propertyItem) =>
            SetEditorWatermarkBinding(InputBase.WatermarkProperty, propertyItem);
    }
}
