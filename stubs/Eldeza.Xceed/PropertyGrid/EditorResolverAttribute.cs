// Stands in for EditorResolverAttribute of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes
{
    /// <summary>
    /// Marks an <see cref="IEditorResolver"/> that the property grid's editor resolver takes in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class EditorResolverAttribute : Attribute
    {
    }
}
