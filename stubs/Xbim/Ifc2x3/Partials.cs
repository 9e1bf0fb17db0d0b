// Stand-in for Xbim.Ifc2x3 (Xbim toolkit, not served): the unit assignment's factor lookup and
// project set-up the IFC helper (Eldeza.IfcImportTool.Xbim5) calls.
using System;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc;

namespace Xbim.Ifc2x3.MeasureResource
{
    public partial class IfcUnitAssignment : IModelUnits
    {
        /// <summary>
        /// Factor from the model's unit of the given kind to its SI base unit (prefix factor raised
        /// to the unit's dimension); null when there is no SI unit of that kind.
        /// </summary>
        public double? Power(IfcUnitEnum unitType)
        {
            IfcSIUnit? unit = Units.OfType<IfcSIUnit>().FirstOrDefault(u => u.UnitType == unitType);
            return unit is null ? null : SiUnits.Factor(unit.Prefix?.ToString(), unit.Name.ToString());
        }

        /// <summary>The same lookup by the IFC4 unit kind, which names the same kinds.</summary>
        public double? Power(Xbim.Ifc4.Interfaces.IfcUnitEnum unitType) => Power(Enum.Parse<IfcUnitEnum>(unitType.ToString()));

        double IModelUnits.LengthToMetres => Power(IfcUnitEnum.LENGTHUNIT) ?? 1d;
    }
}

namespace Xbim.Ifc2x3.Kernel
{
    using Xbim.Ifc2x3.MeasureResource;

    public partial class IfcProject
    {
        /// <summary>Gives the project its unit assignment; created in the project's model.</summary>
        public void Initialize(ProjectUnits units)
        {
            var assignment = Model.Instances.New<IfcUnitAssignment>();
            foreach (var (unitType, prefix, name) in SiUnits.Of(units))
            {
                assignment.Units.Add(Model.Instances.New<IfcSIUnit>(unit =>
                {
                    unit.UnitType = Enum.Parse<IfcUnitEnum>(unitType);
                    unit.Prefix = prefix is null ? null : Enum.Parse<IfcSIPrefix>(prefix);
                    unit.Name = Enum.Parse<IfcSIUnitName>(name);
                }));
            }
            UnitsInContext = assignment;
        }
    }
}
