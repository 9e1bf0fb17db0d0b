/*
 * Converts DateTime values into IFC4 date-times, or into IFC2x3 text, since this converter gives
 * that schema a text value; IsDefault is set on it for DateTime.
 */
using System.ComponentModel;
using System.Globalization;
using Eldeza.ModelsRepository.DataProvider;
using IfcText = Xbim.Ifc2x3.MeasureResource.IfcText;
using IfcTextV4 = Xbim.Ifc4.MeasureResource.IfcText;
using IfcDateTime = Xbim.Ifc4.DateTimeResource.IfcDateTime;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter(IsDefault = true)]
[Localizable(false)]
internal sealed class DateTimeToIfcDateTimeConverter : ToIfcValueConverter<DateTime, IfcDateTime, IfcText>
{
    /// <summary>
    /// Literal T and seven fractional-second digits with no offset; the invariant culture keeps the
    /// text the same on every locale, and the DateTime kind is not written.
    /// </summary>
    private const string Ifc4DateTimeFormat = "yyyy-MM-dd'T'HH:mm:ss.fffffff";

    protected override IfcDateTime ToIfc4(DateTime value) => value;

    protected override IfcText ToIfc2X3(DateTime value) => new(value.ToString(Ifc4DateTimeFormat, CultureInfo.InvariantCulture));
}
