/*
 * Turns an IFC mass measure, scaled by any unit factor, into a Kilogram through FromGram. A
 * missing value gives Kilogram.Zero.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcMassToKilogramConverter :
    FromRealMeasureIfcValueConverter<IfcMassMeasure, Kilogram>
{
    protected override Kilogram CreateProperty(double propertyValue) => propertyValue.FromGram();

    protected override Kilogram DefaultValue => Kilogram.Zero;
}
