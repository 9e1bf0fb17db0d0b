/*
 * Converts a Kilogram value to an IFC mass measure for either schema.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcMassMeasure = Xbim.Ifc2x3.MeasureResource.IfcMassMeasure;
using IfcMassMeasureV4 = Xbim.Ifc4.MeasureResource.IfcMassMeasure;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class KilogramToIfcMassConverter : ToIfcValueConverter<Kilogram, IfcMassMeasureV4, IfcMassMeasure>
{
    /// <summary>
    /// The number placed in the measure is in grams, not kilograms, so 2.5 kg becomes 2500 in both
    /// overrides.
    /// </summary>
    protected override IfcMassMeasureV4 ToIfc4(Kilogram value) => new(ValueObjectsAccess.Kilogram.ValueInGram(value));

    protected override IfcMassMeasure ToIfc2X3(Kilogram value) => new(ValueObjectsAccess.Kilogram.ValueInGram(value));
}
