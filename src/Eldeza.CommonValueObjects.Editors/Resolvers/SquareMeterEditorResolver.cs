/*
 * Handles the exact SquareMeter type with a new SquareMeterUpDownEditor on every call. The editor
 * is editable from ResolveEditor and marked IsReadOnly from ResolveReadOnlyEditor; a null type
 * throws through Guard.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class SquareMeterEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            return type == typeof(SquareMeter);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new SquareMeterUpDownEditor();
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            // The same control class serves both modes, so the read-only display matches editing
            // and only the flag differs.
            var editor = new SquareMeterUpDownEditor();
            editor.IsReadOnly = true;
            return editor;
        }
    }
}
