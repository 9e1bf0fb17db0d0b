// Stands in for ComboBoxEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Collections;
using System.Windows.Controls;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Picks the value from the items that <see cref="CreateItemsSource"/> gives for the property type.
    /// </summary>
    public abstract class ComboBoxEditor : TypeEditor<ComboBox>
    {
        protected override void SetValueDependencyProperty() => SetValueProperty(ComboBox.SelectedItemProperty);

        protected override void ResolveValueBinding(PropertyItem propertyItem, Type propertyType,
            PropertyGridEditorResolver propertyGridEditorResolver)
        {
            Guard.ThrowIf.Field.IsNull(Editor);
            Editor.ItemsSource = CreateItemsSource(propertyType);
            base.ResolveValueBinding(propertyItem, propertyType, propertyGridEditorResolver);
        }

        protected abstract IEnumerable? CreateItemsSource(Type propertyType);
    }
}
