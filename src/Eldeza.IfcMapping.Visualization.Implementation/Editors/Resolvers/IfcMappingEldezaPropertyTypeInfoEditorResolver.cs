/*
 * Picks the property grid editor for type infos: the editable editor is bound to the description,
 * the read-only one is a text block. The read-only path shows the plain DisplayName through
 * IfcMappingEldezaPropertyTypeInfoToStringConverter. It does not check the value against the valid
 * values, so it never shows the invalid-type text. No converted value is passed in.
 */
using System;
using Eldeza.IfcMapping.Visualization.Implementation.Editors.Converters;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors.Resolvers;

/// <summary>
/// Serves properties of exactly type IfcMappingEldezaPropertyTypeInfo; the editable editor needs
/// the description to read the valid values.
/// </summary>
[EditorResolver]
internal sealed class IfcMappingEldezaPropertyTypeInfoEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        // Exact type equality, so derived types are not matched.
        return type == typeof(IfcMappingEldezaPropertyTypeInfo);
    }

    public ITypeEditor? ResolveEditor(Type? type, IPropertyDescription propertyDescription)
    {
        // Null is rejected here, so the editor is never built without its source of valid values.
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        return new IfcMappingEldezaPropertyTypeInfoEditor(propertyDescription);
    }

    public ITypeEditor? ResolveReadOnlyEditor(Type? type, IPropertyDescription propertyDescription)
    {
        // A new converter is created for each read-only editor.
        var converter = new IfcMappingEldezaPropertyTypeInfoToStringConverter();
        return new TextBlockEditor(converter, convertedValue: null);
    }
}
