/*
 * Gives Pressure properties a PressureUpDownEditor, a new instance on each call, switched to
 * IsReadOnly when the property is only displayed.
 */
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class PressureEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        // Only Pressure matches; Pascal, though also a pressure unit, is handled by its own
        // resolver.
        return type == typeof(Pressure);
    }

    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new PressureUpDownEditor();

    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new PressureUpDownEditor { IsReadOnly = true };
}
