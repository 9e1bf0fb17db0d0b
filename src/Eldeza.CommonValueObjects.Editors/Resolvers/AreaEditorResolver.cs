/*
 * Supplies the editor for Area-typed properties. Only Area is accepted, and both resolve paths
 * build a new AreaUpDownEditor; the read-only one is locked through IsReadOnly.
 */
using System;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class AreaEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            // Only exact equality with typeof(Area) counts as support.
            return type == typeof(Area);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            // The type and description are ignored, so every Area property gets an identical,
            // unshared editor.
            return new AreaUpDownEditor();
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new AreaUpDownEditor {IsReadOnly = true};
        }
    }
}
