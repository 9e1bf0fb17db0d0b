// Stand-in for the Xbim.Ifc2x3 select types and enumerations (Xbim toolkit, not served) the IFC
// helper (Eldeza.IfcImportTool.Xbim5) calls.
using Xbim.Common;

namespace Xbim.Ifc2x3.MeasureResource
{
    /// <summary>
    /// Unlike Xbim, where the Ifc2x3 select interfaces also extend their Ifc4 counterparts
    /// (IIfcValue, IIfcUnit and so on), these stubs extend only the Xbim.Common marker interfaces,
    /// so an Ifc2x3 value here cannot be passed where an Ifc4 select is expected.
    /// </summary>
    public interface IfcValue : IExpressValueType, IExpressSelectType;

    public interface IfcSimpleValue : IfcValue;

    public interface IfcMeasureValue : IfcValue;

    public interface IfcDerivedMeasureValue : IfcValue;

    public interface IfcUnit : IExpressSelectType;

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
}

namespace Xbim.Ifc2x3.GeometryResource
{
    public interface IfcAxis2Placement : IExpressSelectType;
}

namespace Xbim.Ifc2x3.PresentationOrganizationResource
{
    public interface IfcLayeredItem : IExpressSelectType;
}

namespace Xbim.Ifc2x3.PresentationResource
{
    public interface IfcColourOrFactor : IExpressSelectType;
}

namespace Xbim.Ifc2x3.PresentationAppearanceResource
{
    public interface IfcSurfaceStyleElementSelect : IExpressSelectType;

    public interface IfcPresentationStyleSelect : IExpressSelectType;

    public enum IfcSurfaceSide
    {
        POSITIVE, NEGATIVE, BOTH
    }

    public enum IfcReflectanceMethodEnum
    {
        BLINN, FLAT, GLASS, MATT, METAL, MIRROR, PHONG, PLASTIC, STRAUSS, NOTDEFINED
    }
}

namespace Xbim.Ifc2x3.ProductExtension
{
    public enum IfcElementCompositionEnum
    {
        COMPLEX, ELEMENT, PARTIAL
    }

    public enum IfcInternalOrExternalEnum
    {
        INTERNAL, EXTERNAL, NOTDEFINED
    }
}
