/*
 * Chooses editors for NullableWrapperOfStruct<MonthYearDate>: a
 * NullableWrapperMonthYearDatePickerEditor when the value may change, and a TextBlockEditor
 * formatting through NullableWrapperOfMonthYearDateToStringConverter when it is read-only.
 */
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

[EditorResolver]
internal sealed class NullableWrapperOfStructMonthYearDateEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        // The comparison is against the closed generic type, so a NullableWrapperOfStruct of
        // DateTime or YearDate does not match here.
        return type == typeof(NullableWrapperOfStruct<MonthYearDate>);
    }

    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new NullableWrapperMonthYearDatePickerEditor();

    /// <summary>
    /// Read-only display gets its own converter instance per call and no picker control at all.
    /// </summary>
    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new TextBlockEditor(new NullableWrapperOfMonthYearDateToStringConverter(), null);
}
