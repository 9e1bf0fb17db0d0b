// Stands in for ITypeEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Windows;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation
{
    /// <summary>
    /// Builds the control that edits one property item.
    /// </summary>
    public interface ITypeEditor
    {
        FrameworkElement ResolveEditor(PropertyItem propertyItem, Type propertyType, PropertyGridEditorResolver propertyGridEditorResolver);
    }
}
