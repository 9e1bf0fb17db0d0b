/*
 * Resolves editors for single CustomEnumValue properties. The editable path builds a combo box
 * whose choices come from the property description's valid-value range and whose display text
 * comes from a converter bound to that same description. The read-only path shows only the
 * converted text.
 */
using System;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class CustomEnumEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            return type == typeof(CustomEnumValue);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription);

            var converter = new CustomEnumValueToStringConverter(propertyDescription);
            // One converter instance fills both converter parameters of the combo box editor. The
            // lambda receives a description from the editor and fetches the valid values only when
            // it is called, not while the editor is built here.
            return new SourceComboBoxEditor<CustomEnumValue>(
                propertyDescription,
                converter,
                description => GetRangeValidValues(description),
                converter);
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Read-only shows a text block through the same display converter as the editable combo box.
            return new TextBlockEditor(new CustomEnumValueToStringConverter(propertyDescription), null);
        }

        private static ConstantList<object> GetRangeValidValues(
            IPropertyDescription propertyDescription)
        {
            // Turns the description's range of valid values into a ConstantList of object for the
            // combo box source.
            return propertyDescription.GetRangeValidValuesOrThrow().ToConstantList();
        }
    }
}
