/*
 * Pairs Pascal values with a PascalUpDownEditor, built new on each request and flagged IsReadOnly
 * for properties that may only be shown.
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
internal sealed class PascalEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        // Exact type equality, so IsSupport is true for Pascal alone; any other type returns
        // false.
        return type == typeof(Pascal);
    }

    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new PascalUpDownEditor();

    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new PascalUpDownEditor { IsReadOnly = true };
}
