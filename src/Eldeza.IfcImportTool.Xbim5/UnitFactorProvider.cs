/*
 * Works out a unit conversion factor for an IFC value. An explicit unit always takes priority and
 * is resolved by GetExplicitUnitFactor. Without one, the value's measure type is mapped to a unit
 * kind, and GetProjectUnitFactor supplies the factor for that kind. Measure types that are not
 * mapped give null.
 */
using JetBrains.Annotations;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5;

internal abstract class UnitFactorProvider {
    public double? GetFactor([NotNull] IIfcValue value, IIfcUnit unit) {
        Guard.ThrowIf.Argument.IsNull(value);

        // An explicit unit wins even if the value's measure type would map to another unit kind.
        if (unit != null) {
            return GetExplicitUnitFactor(unit);
        }

        // A null from GetUnitType fails the pattern, so an unmapped measure returns null. For
        // example, IfcPositiveLengthMeasure maps to LENGTHUNIT and goes on to the project factor.
        if (GetUnitType(value) is not IfcUnitEnum unitType) return null;

        return GetProjectUnitFactor(unitType);
    }

    /// <summary>
    /// The patterns match only the Xbim Ifc4 measure types listed here; any other value falls
    /// through to null.
    /// </summary>
    private static IfcUnitEnum? GetUnitType(IIfcValue value) => value switch {
        IfcAreaMeasure => IfcUnitEnum.AREAUNIT,
        IfcLengthMeasure or IfcPositiveLengthMeasure => IfcUnitEnum.LENGTHUNIT,
        IfcMassMeasure => IfcUnitEnum.MASSUNIT,
        IfcThermodynamicTemperatureMeasure => IfcUnitEnum.THERMODYNAMICTEMPERATUREUNIT,
        IfcPressureMeasure => IfcUnitEnum.PRESSUREUNIT,
        _ => null
    };

    protected abstract double? GetExplicitUnitFactor(IIfcUnit unit);

    protected abstract double? GetProjectUnitFactor(IfcUnitEnum unitType);
}
