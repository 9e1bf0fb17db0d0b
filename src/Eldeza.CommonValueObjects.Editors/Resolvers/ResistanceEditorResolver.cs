/*
 * Gives Resistance properties a ResistanceUpDownEditor in both modes, with the read-only one
 * marked IsReadOnly after construction. Only the exact Resistance type is matched, and a null type
 * throws through Guard.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Electricity;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class ResistanceEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            return type == typeof(Resistance);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new ResistanceUpDownEditor();
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Builds a new editor per call; setting IsReadOnly here, instead of using a different
            // editor, keeps both modes on the same control.
            var editor = new ResistanceUpDownEditor();
            editor.IsReadOnly = true;
            return editor;
        }
    }
}
