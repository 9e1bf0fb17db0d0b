/*
 * Chooses editors for NullableWrapperOfStruct<YearDate>: a NullableWrapperYearDatePickerEditor for
 * editable properties, and plain text via a TextBlockEditor with
 * NullableWrapperOfYearDateToStringConverter for read-only ones.
 */
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class NullableWrapperOfStructYearDateEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        // Exact match on the closed generic type; wrappers of MonthYearDate, DateTime or other
        // structs return false.
        return type == typeof(NullableWrapperOfStruct<YearDate>);
    }

    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new NullableWrapperYearDatePickerEditor();

    /// <summary>
    /// Unlike the up-down resolvers, read-only here swaps the picker for a text block instead of
    /// setting IsReadOnly on it.
    /// </summary>
    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new TextBlockEditor(new NullableWrapperOfYearDateToStringConverter(), null);
}
