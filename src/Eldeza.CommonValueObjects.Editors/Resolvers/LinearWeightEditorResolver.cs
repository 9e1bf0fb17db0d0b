/*
 * Gives LinearWeight properties a LinearWeightUpDownEditor. Editable and read-only requests each
 * receive a newly built instance, and the read-only one has IsReadOnly set.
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
    internal sealed class LinearWeightEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            // Exact type comparison; a type that merely converts to LinearWeight is not supported.
            return type == typeof(LinearWeight);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Nothing from the description is used, so every property gets the same default editor
            // setup.
            return new LinearWeightUpDownEditor();
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new LinearWeightUpDownEditor {IsReadOnly = true};
        }
    }
}
