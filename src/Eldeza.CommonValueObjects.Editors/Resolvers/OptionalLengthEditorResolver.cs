/*
 * Maps OptionalLength properties to an OptionalLengthUpDownEditor, creating a new one per request
 * and setting IsReadOnly on it for read-only properties.
 */
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class OptionalLengthEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        return type == typeof(OptionalLength);
    }

    /// <summary>
    /// Both type and propertyDescription are ignored, so every OptionalLength property receives an
    /// identically configured editor.
    /// </summary>
    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new OptionalLengthUpDownEditor();

    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new OptionalLengthUpDownEditor { IsReadOnly = true };
}
