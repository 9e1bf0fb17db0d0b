/*
 * Tells the property grid which editor to use for LuminousFlux values: a new
 * LuminousFluxUpDownEditor on every request, with IsReadOnly set when the property may only be
 * shown.
 */
using Eldeza.Localization;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Lighting;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class LuminousFluxEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        // The argument goes through ThrowIfNull before the comparison. Equality with typeof means
        // only LuminousFlux itself matches, not any related type.
        type.ThrowIfNull();

        return type == typeof(LuminousFlux);
    }

    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new LuminousFluxUpDownEditor();

    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new LuminousFluxUpDownEditor { IsReadOnly = true };
}
