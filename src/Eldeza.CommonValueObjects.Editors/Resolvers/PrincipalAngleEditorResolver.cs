/*
 * Tells the property grid to edit PrincipalAngle values with a PrincipalAngleUpDownEditor,
 * creating one per request and setting IsReadOnly for read-only properties.
 */
using Eldeza.Localization;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class PrincipalAngleEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        return type == typeof(PrincipalAngle);
    }

    /// <summary>
    /// Neither argument is read here, so every PrincipalAngle property gets the same default editor
    /// setup.
    /// </summary>
    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new PrincipalAngleUpDownEditor();

    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new PrincipalAngleUpDownEditor { IsReadOnly = true };
}
