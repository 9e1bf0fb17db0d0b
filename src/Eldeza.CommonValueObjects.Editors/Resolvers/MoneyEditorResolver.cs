/*
 * Lets the property grid edit Money values with a MoneyUpDownEditor, created anew for each request
 * and marked IsReadOnly when only display is wanted.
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
internal sealed class MoneyEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        // Exact type equality, so IsSupport returns true for Money alone and false for every other
        // type.
        return type == typeof(Money);
    }

    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new MoneyUpDownEditor();

    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new MoneyUpDownEditor { IsReadOnly = true };
}
