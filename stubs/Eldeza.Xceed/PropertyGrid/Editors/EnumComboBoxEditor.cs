// Stands in for EnumComboBoxEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Collections;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Picks an enumeration value from all values of the property's enumeration (of the underlying one
    /// for a nullable enumeration), each shown by its member name.
    /// </summary>
    public class EnumComboBoxEditor : ComboBoxEditor
    {
        protected override IEnumerable? CreateItemsSource(Type propertyType)
        {
            Guard.ThrowIf.Argument.IsNull(propertyType, nameof(propertyType));
            Type enumType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            return enumType.IsEnum ? Enum.GetValues(enumType) : null;
        }
    }
}
