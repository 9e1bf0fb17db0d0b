/*
 * The IFC4 counterpart of Ifc2X3UnitFactorProvider captures the model's first IfcUnitAssignment
 * once and answers factor queries from it. It returns null when the model has no assignment.
 */
using System.Linq;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5
{
    internal sealed class Ifc4UnitFactorProvider : UnitFactorProvider
    {
        private readonly IfcUnitAssignment? _unitAssignment;

        public Ifc4UnitFactorProvider(Xbim.Ifc.IfcStore xbimModel)
        {
            Guard.ThrowIf.Argument.IsNull(xbimModel, nameof(xbimModel));
            _unitAssignment = xbimModel.Model.Instances.OfType<IfcUnitAssignment>().FirstOrDefault();
        }

        protected override double? GetExplicitUnitFactor(IIfcUnit unit)
        {
            Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
            // An explicit unit contributes only its unit type, and the factor comes from the
            // project assignment. Non-named units return null.
            return unit is not IfcNamedUnit namedUnit ? null : _unitAssignment?.Power(namedUnit.UnitType);
        }

        protected override double? GetProjectUnitFactor(IfcUnitEnum unitType)
        {
            return _unitAssignment?.Power(unitType);
        }
    }
}
