/*
 * Supplies an OptionalLengthRangeEditor for OptionalLengthRange properties, a fresh instance per
 * request. The read-only variant is the same editor with its IsReadonly property set.
 */
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class OptionalLengthRangeEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        // Only the exact OptionalLengthRange type is claimed; OptionalLength is matched by its own
        // resolver, not this one.
        return type == typeof(OptionalLengthRange);
    }

    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new OptionalLengthRangeEditor();

    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new OptionalLengthRangeEditor { IsReadonly = true };
}
