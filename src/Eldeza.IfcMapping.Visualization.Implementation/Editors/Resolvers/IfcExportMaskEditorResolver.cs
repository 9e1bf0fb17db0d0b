/*
 * Supplies property grid editors for IfcExportMaskOfTreeItem properties, matched by exact type.
 * The editable editor is built only from the injected mask provider; both type and description are
 * ignored. The read-only editor is a text block with the mask converter. It is also given the
 * converter's text for the Empty mask, computed once when the editor is created.
 */
using System;
using System.Globalization;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors.Resolvers;

[EditorResolver]
internal sealed class IfcExportMaskEditorResolver : IEditorResolver
{
    private readonly IIfcExportMaskProvider _provider;

    public IfcExportMaskEditorResolver(IIfcExportMaskProvider provider)
    {
        Guard.ThrowIf.Argument.IsNull(provider);

        _provider = provider;
    }

    public bool IsSupport(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        return type == typeof(IfcExportMaskOfTreeItem);
    }

    public ITypeEditor? ResolveEditor(Type? type, IPropertyDescription propertyDescription)
    {
        // The property description is not passed on, so the editor gets its data only from the
        // provider.
        return new IfcExportMaskEditor(_provider);
    }

    public ITypeEditor ResolveReadOnlyEditor(Type? type, IPropertyDescription propertyDescription)
    {
        var converter = new IfcExportMaskToStringConverter();
        // The Empty mask is converted with the current culture and typeof(object) as the target
        // type.
        return new TextBlockEditor(converter, converter.Convert(IfcExportMaskOfTreeItem.Empty, typeof(object), null, CultureInfo.CurrentCulture));
    }
}
