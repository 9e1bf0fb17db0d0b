/*
 * Resolves editors for enum properties and nullable enum properties. Both resolve methods unwrap
 * Nullable<T> to its enum type before choosing an editor, so DayOfWeek? is edited and shown
 * exactly like DayOfWeek. The editable editor depends on whether the enum carries
 * LocalizeEnumAttribute. Read-only display always uses a text block with a localized enum
 * converter.
 */
using System;
using System.Reflection;
using Eldeza.Localization;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    public sealed class EnumEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);

            // For non-nullable types the null-conditional yields null, and comparing with true
            // turns that into false.
            return type.IsEnum || Nullable.GetUnderlyingType(type)?.IsEnum == true;
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription);
            Guard.ThrowIf.Argument.IsNull(type);

            if (type.IsEnum)
                return GetEditor(type, propertyDescription);

            var underlyingType = Nullable.GetUnderlyingType(type);
            if (underlyingType is not null && underlyingType.IsEnum)
                return GetEditor(underlyingType, propertyDescription);

            // This is reached only for types that IsSupport would reject, for example int or int?.
            // The exception message carries the type name.
            throw new NotSupportedException(type.ToString());
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(type);

            if (type.IsEnum)
                return GetReadOnlyEditor(type);

            var underlyingType = Nullable.GetUnderlyingType(type);
            if (underlyingType is not null && underlyingType.IsEnum)
                return GetReadOnlyEditor(underlyingType);

            // The read-only path needs no property description, so only the type is guarded.
            throw new NotSupportedException(type.ToString());
        }

        private static ITypeEditor GetReadOnlyEditor(Type type)
        {
            return new TextBlockEditor(new LocalizedEnumConverter(type), null);
        }

        private static ITypeEditor GetEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Enums without LocalizeEnumAttribute get the plain combo box, which receives neither
            // the type nor the description.
            if (Attribute.GetCustomAttribute(type, typeof(LocalizeEnumAttribute)) == null)
                return new EnumComboBoxEditor();

            return new LocalizedEnumComboBoxEditor(type, propertyDescription);
        }
    }
}
