/*
 * Base for converters that read an IFC simple value as text and parse it into a nullable DateTime.
 * Parsing uses exact matching against the patterns that the derived class passes in. No unit
 * factor is ever requested. A missing value gives an empty wrapper, and text matching none of the
 * patterns throws UnrecognizedIfcValueException.
 */
using System.Globalization;
using Eldeza.CommonValueObjects;
using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;

internal abstract class FromDateTimeStringIfcValueConverter<TFrom> :
    FromIfcValueConverter<TFrom, NullableWrapperOfStruct<DateTime>>
    where TFrom : IIfcSimpleValue
{
    /// <summary>
    /// Patterns are tried by TryParseExact with the invariant culture; the first match wins.
    /// </summary>
    private readonly string[] _formats;

    protected FromDateTimeStringIfcValueConverter(params string[] formats)
    {
        Guard.ThrowIf.Argument.IsNull(formats, nameof(formats));
        _formats = formats;
    }

    protected sealed override bool UseUnitFactor => false;

    protected sealed override NullableWrapperOfStruct<DateTime> DefaultValue => new(null);

    protected sealed override NullableWrapperOfStruct<DateTime> CreateProperty(object propertyValue,
        double? unitFactor)
    {
        Guard.ThrowIf.Argument.IsNull(propertyValue, nameof(propertyValue));
        // The payload is turned into text with the invariant culture; a null result becomes an
        // empty string, which matches no pattern and so throws.
        var value = System.Convert.ToString(propertyValue, CultureInfo.InvariantCulture) ?? string.Empty;
        if (!DateTimeOffset.TryParseExact(value, _formats, CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal, out var result))
        {
            throw new UnrecognizedIfcValueException(typeof(TFrom).Name, value);
        }

        // DateTimeOffset.DateTime keeps the clock time exactly as written and drops the offset, so
        // the stored DateTime has Kind Unspecified.
        return new NullableWrapperOfStruct<DateTime>(result.DateTime);
    }
}
