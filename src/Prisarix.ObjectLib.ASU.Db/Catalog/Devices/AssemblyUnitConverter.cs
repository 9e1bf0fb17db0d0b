/*
 * Shows an assembly unit record in a property grid by its database name. It accepts either the
 * record itself or an IObjectTypeDescriptor that wraps it, and converts to string only. Any other
 * target type goes to the base TypeConverter. On the way back, a null value yields null rather
 * than reaching the base converter.
 */
namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

using System.ComponentModel;
using System.Globalization;
using Data;
using Reflection;

/// <summary>
/// Конвертер свойства, значением которого является комплектующая сборки АСУ:
/// в строку она переводится своим именем в базе данных.
/// </summary>
public sealed class AssemblyUnitConverter : TypeConverter
{
    /// <inheritdoc/>
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
        => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

    /// <inheritdoc/>
    public override object? ConvertTo(
        ITypeDescriptorContext? context,
        CultureInfo? culture,
        object? value,
        Type? destinationType)
    {
        // The target type is checked before it is compared, so a null destinationType fails here
        // and is never passed on to the base converter.
        Guard.ThrowIf.Argument.IsNull(destinationType, nameof(destinationType));
        if (destinationType != typeof(string))
            return base.ConvertTo(context, culture, value, destinationType);
        // A null value, or a value that is not an IDbObject after unwrapping, gives an empty
        // string rather than null.
        return RecordOf(value)?.DbName ?? string.Empty;
    }

    /// <inheritdoc/>
    public override object? ConvertFrom(
        ITypeDescriptorContext? context,
        CultureInfo? culture,
        object? value)
    {
        return value is not null
            ? base.ConvertFrom(context, culture, value)
            : null;
    }

    /// <summary>
    /// Resolves the record behind a property value for ConvertTo.
    /// </summary>
    private static IDbObject? RecordOf(object? value)
    {
        // A descriptor is unwrapped one level, to the object it describes; any other value is used
        // as it is.
        var source = value is IObjectTypeDescriptor descriptor ? descriptor.Object : value;
        return source as IDbObject;
    }
}
