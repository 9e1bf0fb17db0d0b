/*
 * Resolves unit conversion factors for IFC2x3 models from the first IfcUnitAssignment found when
 * the provider is constructed. A model without one makes every lookup return null.
 */
using System.Linq;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5
{
    internal sealed class Ifc2X3UnitFactorProvider : UnitFactorProvider
    {
        private readonly IfcUnitAssignment? _unitAssignment;

        public Ifc2X3UnitFactorProvider(Xbim.Ifc.IfcStore xbimModel)
        {
            Guard.ThrowIf.Argument.IsNull(xbimModel, nameof(xbimModel));
            _unitAssignment = xbimModel.Model.Instances.OfType<IfcUnitAssignment>().FirstOrDefault();
        }

        protected override double? GetExplicitUnitFactor(IIfcUnit unit)
        {
            Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
            // Only named units yield a factor, read from the project assignment's Power for that
            // unit's type. Derived and monetary units return null.
            return unit is not IfcNamedUnit namedUnit ? null : _unitAssignment?.Power(namedUnit.UnitType);
        }

        protected override double? GetProjectUnitFactor(Xbim.Ifc4.Interfaces.IfcUnitEnum unitType)
        {
            return _unitAssignment?.Power(unitType);
        }
    }
}
