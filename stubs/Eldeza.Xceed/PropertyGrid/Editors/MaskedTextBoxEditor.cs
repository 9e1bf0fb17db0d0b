// Stands in for MaskedTextBoxEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using Eldeza.Xceed.Wpf.Toolkit.MaskedTextBox.Implementation;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits the value as text through a mask; the value is of <see cref="ValueDataType"/>.
    /// </summary>
    public class MaskedTextBoxEditor : TypeEditor<MaskedTextBox.Implementation.MaskedTextBox>
    {
        public string Mask { get; set; } = string.Empty;

        public Type ValueDataType { get; set; } = typeof(string);

        protected override void SetValueDependencyProperty() =>
            SetValueProperty(MaskedTextBox.Implementation.MaskedTextBox.ValueProperty);

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            Guard.ThrowIf.Field.IsNull(Editor);
            Editor.Mask = Mask;
            Editor.ValueDataType = ValueDataType;
        }
    }
}
