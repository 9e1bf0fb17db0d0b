/*
 * Resolves editors for CalendarTimeInterval properties by exact type match. The editable path
 * creates a new CalendarTimeIntervalUpDownEditor, and the read-only path creates the same control
 * with IsReadOnly set to true.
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
    internal sealed class CalendarTimeIntervalEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            // Any type other than CalendarTimeInterval itself returns false.
            return type == typeof(CalendarTimeInterval);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new CalendarTimeIntervalUpDownEditor();
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Read-only display keeps the up-down control rather than switching to a text block,
            // so values look the same in both modes.
            return new CalendarTimeIntervalUpDownEditor {IsReadOnly = true};
        }
    }
}
