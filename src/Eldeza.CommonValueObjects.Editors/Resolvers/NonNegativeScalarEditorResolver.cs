/*
 * Routes NonNegativeScalar properties to a NonNegativeScalarUpDownEditor, one fresh instance per
 * call, with IsReadOnly set for properties that must not change.
 */
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class NonNegativeScalarEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        return type == typeof(NonNegativeScalar);
    }

    /// <summary>
    /// A new editor is built each time, so no control instance is shared between two
    /// NonNegativeScalar properties in the grid.
    /// </summary>
    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new NonNegativeScalarUpDownEditor();

    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new NonNegativeScalarUpDownEditor { IsReadOnly = true };
}
