/*
 * Pairs the electrical Current value type with an up-down editor. A fresh CurrentUpDownEditor is
 * created for editing, and another one with IsReadOnly set is created for read-only display.
 */
using System;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class CurrentEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            // Only typeof(Current) itself matches, compared by equality.
            return type == typeof(Current);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Arguments are unused; each request yields its own editor instance.
            return new CurrentUpDownEditor();
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new CurrentUpDownEditor {IsReadOnly = true};
        }
    }
}
