/*
 * Matches only the exact Speed type and returns a new SpeedUpDownEditor per call. The editor is
 * editable from ResolveEditor and has IsReadOnly set to true from ResolveReadOnlyEditor; a null
 * type throws through Guard.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class SpeedEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            return type == typeof(Speed);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new SpeedUpDownEditor();
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Read-only mode reuses the editable control and switches it after construction, so
            // both modes show values the same way.
            var editor = new SpeedUpDownEditor();
            editor.IsReadOnly = true;
            return editor;
        }
    }
}
