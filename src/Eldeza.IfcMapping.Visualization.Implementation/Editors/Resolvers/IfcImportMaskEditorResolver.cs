/*
 * Supplies property grid editors for IfcImportMaskOfTreeItem properties, matched by exact type. It
 * mirrors the export resolver: the editable editor is built only from the injected import mask
 * provider, and both type and description are ignored. The read-only editor is a text block with
 * the import mask converter. It is also given the converter's text for the Empty mask, computed
 * once per editor.
 */
using System;
using System.Globalization;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors.Resolvers;

[EditorResolver]
internal sealed class IfcImportMaskEditorResolver : IEditorResolver
{
    private readonly IIfcImportMaskProvider _provider;

    public IfcImportMaskEditorResolver(IIfcImportMaskProvider provider)
    {
        Guard.ThrowIf.Argument.IsNull(provider);

        _provider = provider;
    }

    public bool IsSupport(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        return type == typeof(IfcImportMaskOfTreeItem);
    }

    public ITypeEditor? ResolveEditor(Type? type, IPropertyDescription propertyDescription)
    {
        // The property description is not passed on, so the editor gets its data only from the
        // provider.
        return new IfcImportMaskEditor(_provider);
    }

    public ITypeEditor ResolveReadOnlyEditor(Type? type, IPropertyDescription propertyDescription)
    {
        var converter = new IfcImportMaskToStringConverter();
        // The Empty mask is converted with the current culture and typeof(object) as the target
        // type.
        return new TextBlockEditor(converter,
                                   converter.Convert(IfcImportMaskOfTreeItem.Empty, typeof(object), null, CultureInfo.CurrentCulture));
    }
}
