/*
 * Supplies the property grid with a PrimitiveTypeCollectionEditor for MultilineString values,
 * together with the two value converters that editor binds through. One converter turns the value
 * into a list of strings for multi-line editing and back again. The other renders the value as one
 * string with line breaks and cannot convert back. Both editors the resolver returns share the
 * same static converter instances and differ only in IsReadOnly.
 */
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors.Resolvers;

/// <summary>
/// Резолвер редактора <see cref="MultilineString"/>
/// </summary>
[EditorResolver]
public sealed class MultilineStringEditorResolver : IEditorResolver
{
    public bool IsSupport(Type type)
    {
        type.ThrowIfNull();

        return type == typeof(MultilineString);
    }

    /// <summary>
    /// Each call builds a new editor, but the converters are assigned rather than created, so a
    /// change to either converter class affects every MultilineString editor at once.
    /// </summary>
    public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription) => new PrimitiveTypeCollectionEditor
    {
        IsReadOnly = false,
        MultilineConverter = _multilineStringToListStringConverter,
        SingleLineConverter = _multilineStringToStringConverter
    };

    public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription) => new PrimitiveTypeCollectionEditor
    {
        IsReadOnly = true,
        MultilineConverter = _multilineStringToListStringConverter,
        SingleLineConverter = _multilineStringToStringConverter
    };

    /// <summary>
    /// Shared by every editor this resolver creates; these converters hold no state in the shown
    /// code. They are made when the first editor is, not with the resolver.
    /// </summary>
    private static readonly MultilineStringToListStringConverter _multilineStringToListStringConverter = new();
    private static readonly MultilineStringToStringConverter _multilineStringToStringConverter = new();
}

/// <summary>
/// Конвертер <see cref="MultilineString"/> в строки
/// </summary>
public sealed class MultilineStringToListStringConverter : IValueConverter
{
    /// <summary>
    /// Any value that is not a MultilineString, null included, converts to null rather than
    /// throwing.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
        value is MultilineString multilineString
            ? multilineString.ToListString()
            : null;

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value == null)
            return null;

        // Any IEnumerable<string>, such as a List<string>, is joined back by ToMultilineString. A
        // single string enumerates chars, not strings, so like every other non-null value it falls
        // through to the ArgumentException.
        if (value is IEnumerable<string> strings)
            return strings.ToMultilineString();
        
        throw new ArgumentException("value is not a string");
    }
}

/// <summary>
/// Конвертер <see cref="MultilineString"/> в строку
/// </summary>
public sealed class MultilineStringToStringConverter : IValueConverter
{
    /// <summary>
    /// Input that is not a MultilineString, null included, yields null.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
        value is MultilineString multilineString
            ? multilineString.ToSingleLineStringWithLineBreaks()
            : null;

    /// <summary>
    /// Converting back always throws NotSupportedException, so this converter only carries the
    /// value from source to display. A binding that tries to write back through it fails.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
}
