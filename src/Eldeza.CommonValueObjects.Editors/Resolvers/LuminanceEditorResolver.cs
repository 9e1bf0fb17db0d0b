/*
 * Assigns the lighting Luminance type an up-down editor. A new LuminanceUpDownEditor is returned
 * for editing, and one with IsReadOnly set is returned for read-only display.
 */
using System;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.ValueObjects.Lighting;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class LuminanceEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            // True only when the type is exactly Luminance.
            return type == typeof(Luminance);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new LuminanceUpDownEditor();
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Read-only mode keeps the numeric up-down control and just locks it rather than using
            // a text block.
            return new LuminanceUpDownEditor {IsReadOnly = true};
        }
    }
}
