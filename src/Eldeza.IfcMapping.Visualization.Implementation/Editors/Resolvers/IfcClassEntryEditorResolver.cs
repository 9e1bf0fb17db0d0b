/*
 * Supplies property grid editors for properties typed exactly IfcClassEntry. The editable editor
 * is bound to the property description. The read-only editor is a text block that shows the
 * entry's FullName through IfcClassEntryToStringConverter, with no converted value given up front.
 */
using System;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors.Resolvers;

[EditorResolver]
internal sealed class IfcClassEntryEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        // Exact type equality, so types derived from IfcClassEntry are not matched.
        return type == typeof(IfcClassEntry);
    }

    public ITypeEditor? ResolveEditor(Type? type, IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        return new IfcClassEntryEditor(propertyDescription);
    }

    public ITypeEditor? ResolveReadOnlyEditor(Type? type, IPropertyDescription propertyDescription)
    {
        var converter = new Converters.IfcClassEntryToStringConverter();
        // Unlike the mask resolvers, no converted value is passed in.
        return new TextBlockEditor(converter, convertedValue: null);
    }
}
