// Stand-in for Xbim.Ifc4.MeasureResource (Xbim toolkit, not served): the value select types and
// the unit assignment's factor lookup the IFC helper (Eldeza.IfcImportTool.Xbim5) calls.
using System;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Ifc4.MeasureResource
{
    public interface IfcValue : IIfcValue;

    public interface IfcSimpleValue : IfcValue, IIfcSimpleValue;

    public interface IfcMeasureValue : IfcValue, IIfcMeasureValue;

    public interface IfcDerivedMeasureValue : IfcValue, IIfcDerivedMeasureValue;

    public partial class IfcUnitAssignment : IModelUnits
    {
        /// <summary>
        /// Factor from the model's unit of the given kind to its SI base unit: the prefix factor
        /// raised to the unit's dimension (e.g. MILLI METRE gives 0.001, MILLI SQUARE_METRE gives
        /// 1e-6). Null when the assignment has no SI unit of that kind.
        /// </summary>
        public double? Power(IfcUnitEnum unitType)
        {
            IfcSIUnit? unit = Units.OfType<IfcSIUnit>().FirstOrDefault(u => u.UnitType == unitType);
            return unit is null ? null : SiUnits.Factor(unit.Prefix?.ToString(), unit.Name.ToString());
        }

        double IModelUnits.LengthToMetres => Power(IfcUnitEnum.LENGTHUNIT) ?? 1d;
    }
}
