/*
 * Maps properties of exactly the Angle type to an up-down editor. Editable requests get a new
 * AngleUpDownEditor, and read-only requests get the same editor kind with IsReadOnly set.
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
    internal sealed class AngleEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            // This is exact type equality, so any other type is reported as unsupported, even one
            // assignable to Angle.
            return type == typeof(Angle);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Neither argument is read, and each call returns a separate editor instance.
            return new AngleUpDownEditor();
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new AngleUpDownEditor {IsReadOnly = true};
        }
    }
}
