// Stand-in for Xbim.Ifc4.Interfaces (Xbim toolkit, not served): the select types, enumerations
// and inverse attributes the IFC helper (Eldeza.IfcImportTool.Xbim5) calls.
using System.Collections.Generic;
using Xbim.Common;

namespace Xbim.Ifc4.Interfaces
{
    public interface IIfcValue : IExpressValueType, IExpressSelectType;

    public interface IIfcSimpleValue : IIfcValue;

    public interface IIfcMeasureValue : IIfcValue;

    public interface IIfcDerivedMeasureValue : IIfcValue;

    public interface IIfcUnit : IExpressSelectType;

    public interface IIfcColourOrFactor : IExpressSelectType;

    public interface IIfcSurfaceStyleElementSelect : IExpressSelectType;

    public interface IIfcStyleAssignmentSelect : IExpressSelectType;

    public interface IIfcLayeredItem : IExpressSelectType;

    public interface IIfcAxis2Placement : IExpressSelectType;

    /// <summary>One property set definition, or a set of them.</summary>
    public interface IIfcPropertySetDefinitionSelect : IExpressSelectType
    {
        IEnumerable<IIfcPropertySetDefinition> PropertySetDefinitions { get; }
    }

    public partial interface IIfcObject
    {
        /// <summary>The property relations naming this object (inverse of RelatedObjects).</summary>
        IEnumerable<IIfcRelDefinesByProperties> IsDefinedBy { get; }

        /// <summary>The type relations naming this object (inverse of RelatedObjects).</summary>
        IEnumerable<IIfcRelDefinesByType> IsTypedBy { get; }
    }

    public enum IfcUnitEnum
    {
        ABSORBEDDOSEUNIT, AMOUNTOFSUBSTANCEUNIT, AREAUNIT, DOSEEQUIVALENTUNIT, ELECTRICCAPACITANCEUNIT,
        ELECTRICCHARGEUNIT, ELECTRICCONDUCTANCEUNIT, ELECTRICCURRENTUNIT, ELECTRICRESISTANCEUNIT,
        ELECTRICVOLTAGEUNIT, ENERGYUNIT, FORCEUNIT, FREQUENCYUNIT, ILLUMINANCEUNIT, INDUCTANCEUNIT,
        LENGTHUNIT, LUMINOUSFLUXUNIT, LUMINOUSINTENSITYUNIT, MAGNETICFLUXDENSITYUNIT, MAGNETICFLUXUNIT,
        MASSUNIT, PLANEANGLEUNIT, POWERUNIT, PRESSUREUNIT, RADIOACTIVITYUNIT, SOLIDANGLEUNIT,
        THERMODYNAMICTEMPERATUREUNIT, TIMEUNIT, VOLUMEUNIT, USERDEFINED
    }

    public enum IfcSIPrefix
    {
        EXA, PETA, TERA, GIGA, MEGA, KILO, HECTO, DECA, DECI, CENTI, MILLI, MICRO, NANO, PICO, FEMTO, ATTO
    }

    public enum IfcSIUnitName
    {
        AMPERE, BECQUEREL, CANDELA, COULOMB, CUBIC_METRE, DEGREE_CELSIUS, FARAD, GRAM, GRAY, HENRY, HERTZ,
        JOULE, KELVIN, LUMEN, LUX, METRE, MOLE, NEWTON, OHM, PASCAL, RADIAN, SECOND, SIEMENS, SIEVERT,
        SQUARE_METRE, STERADIAN, TESLA, VOLT, WATT, WEBER
    }

    public enum IfcSpaceTypeEnum
    {
        SPACE, PARKING, GFA, INTERNAL, EXTERNAL, USERDEFINED, NOTDEFINED
    }

    public enum IfcSurfaceSide
    {
        POSITIVE, NEGATIVE, BOTH
    }

    public enum IfcReflectanceMethodEnum
    {
        BLINN, FLAT, GLASS, MATT, METAL, MIRROR, PHONG, PLASTIC, STRAUSS, NOTDEFINED
    }

    public enum IfcElementCompositionEnum
    {
        COMPLEX, ELEMENT, PARTIAL
    }

    public enum IfcProfileTypeEnum
    {
        CURVE, AREA
    }
}
