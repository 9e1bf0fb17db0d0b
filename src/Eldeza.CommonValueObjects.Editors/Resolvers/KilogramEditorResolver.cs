/*
 * Maps the SI Kilogram type to KilogramUpDownEditor. A new editor is made per request, and the
 * read-only variant only differs by having IsReadOnly set.
 */
using System;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class KilogramEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            // Support is decided by exact equality with typeof(Kilogram).
            return type == typeof(Kilogram);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            // The arguments are ignored; no editor instance is shared.
            return new KilogramUpDownEditor();
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new KilogramUpDownEditor {IsReadOnly = true};
        }
    }
}
