// Stands in for IEditorResolver of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation
{
    /// <summary>
    /// Picks the editor of the property types it supports.
    /// </summary>
    public interface IEditorResolver
    {
        bool IsSupport(Type type);

        ITypeEditor? ResolveEditor(Type type, IPropertyDescription? propertyDescription);

        ITypeEditor? ResolveReadOnlyEditor(Type type, IPropertyDescription? propertyDescription);
    }
}
