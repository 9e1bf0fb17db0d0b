/*
 * Maps the electrical Power type to a PowerUpDownEditor for the property grid, new per request,
 * with IsReadOnly set for read-only properties.
 */
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Electricity;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class PowerEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        return type == typeof(Power);
    }

    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new PowerUpDownEditor();

    /// <summary>
    /// The read-only editor is the same control class as the editable one, locked by IsReadOnly
    /// rather than replaced with text.
    /// </summary>
    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new PowerUpDownEditor { IsReadOnly = true };
}
