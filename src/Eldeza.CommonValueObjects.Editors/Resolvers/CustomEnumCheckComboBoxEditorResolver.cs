/*
 * Chooses a check-combo-box editor for properties that hold a read-only collection of
 * CustomEnumValue items. Both resolve paths go through CreateEditor, which hands the property
 * description to the editor. The read-only path then sets IsReadOnly on that same editor instead
 * of switching to a text view.
 */
using System;
using System.Collections.Generic;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    public sealed class CustomEnumCheckComboBoxEditorResolver : IEditorResolver
    {
        public bool RecreateOnNull => false;

        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            // IsAssignableTo accepts any type that implements the interface, such as
            // CustomEnumValue[] or List<CustomEnumValue>, not only the interface itself.
            return type.IsAssignableTo(typeof(IReadOnlyCollection<CustomEnumValue>));
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription);
            return CreateEditor(propertyDescription);
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription);

            var editor = CreateEditor(propertyDescription);
            // The editor is created first and locked afterwards, so editable and read-only editors
            // are built identically.
            editor.IsReadOnly = true;

            return editor;
        }

        private static CustomEnumCheckComboBoxEditor CreateEditor(IPropertyDescription propertyDescription)
        {
            return new CustomEnumCheckComboBoxEditor(propertyDescription);
        }
    }
}
