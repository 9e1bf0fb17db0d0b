// Stands in for ColorEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a colour with a colour picker.
    /// </summary>
    public class ColorEditor : TypeEditor<ColorPicker.Implementation.ColorPicker>
    {
        protected override void SetValueDependencyProperty() =>
            SetValueProperty(ColorPicker.Implementation.ColorPicker.SelectedColorProperty);
    }
}
