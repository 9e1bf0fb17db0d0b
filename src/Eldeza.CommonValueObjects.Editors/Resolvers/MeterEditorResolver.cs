/*
 * Pairs the Meter type with MeterUpDownEditor in the property grid, handing out one new editor per
 * request for both editable and read-only properties.
 */
using System;
using Eldeza.Localization;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class MeterEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        return type == typeof(Meter);
    }

    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new MeterUpDownEditor();

    /// <summary>
    /// Neither method reads its type or propertyDescription argument. The read-only result is the
    /// same up-down control with IsReadOnly set to true.
    /// </summary>
    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new MeterUpDownEditor { IsReadOnly = true };
}
