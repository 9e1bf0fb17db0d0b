/*
 * Turns an IFC positive length measure, scaled by any unit factor, into a Length via FromMeter. If
 * Length.TryCreate rejects the number, Length.Default is returned, so bad values never throw here.
 */
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcMeasureResource4 = Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcPositiveLengthToLengthConverter :
    FromRealMeasureIfcValueConverter<IfcMeasureResource4.IfcPositiveLengthMeasure, Length>
{
    protected override Length DefaultValue => Length.Default;

    protected override Length CreateProperty(double propertyValue)
    {
        if (Length.TryCreate(propertyValue.FromMeter(), out var value))
        {
            return value;
        }

        return DefaultValue;
    }
}
