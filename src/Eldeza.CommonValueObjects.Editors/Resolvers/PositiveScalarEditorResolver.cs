/*
 * Routes PositiveScalar properties to a PositiveScalarUpDownEditor, one new instance per call,
 * with IsReadOnly set when the property cannot be edited.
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
internal sealed class PositiveScalarEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        // Matches PositiveScalar only; NonNegativeScalar and other scalar types are not claimed
        // here.
        return type == typeof(PositiveScalar);
    }

    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new PositiveScalarUpDownEditor();

    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new PositiveScalarUpDownEditor { IsReadOnly = true };
}
