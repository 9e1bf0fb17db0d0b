// Stand-in for Xbim.Ifc4.Kernel (Xbim toolkit, not served): inverse attributes and project
// set-up the IFC helper (Eldeza.IfcImportTool.Xbim5) calls.
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.Kernel
{
    public abstract partial class IfcObject
    {
        public IEnumerable<IIfcRelDefinesByProperties> IsDefinedBy
            => Model.Instances.OfType<IIfcRelDefinesByProperties>().Where(r => r.RelatedObjects.Contains(this));

        public IEnumerable<IIfcRelDefinesByType> IsTypedBy
            => Model.Instances.OfType<IIfcRelDefinesByType>().Where(r => r.RelatedObjects.Contains(this));
    }

    public abstract partial class IfcPropertySetDefinition
    {
        public IEnumerable<IIfcPropertySetDefinition> PropertySetDefinitions => new[] { this };
    }

    public partial class IfcProject
    {
        /// <summary>Gives the project its unit assignment; created in the project's model.</summary>
        public void Initialize(ProjectUnits units)
        {
            // Only the unit assignment is set up here, while Xbim's Initialize also adds a
            // geometric representation context to RepresentationContexts.
            var assignment = Model.Instances.New<IfcUnitAssignment>();
            foreach (var (unitType, prefix, name) in SiUnits.Of(units))
            {
                assignment.Units.Add(Model.Instances.New<IfcSIUnit>(unit =>
                {
                    unit.UnitType = System.Enum.Parse<IfcUnitEnum>(unitType);
                    unit.Prefix = prefix is null ? null : System.Enum.Parse<IfcSIPrefix>(prefix);
                    unit.Name = System.Enum.Parse<IfcSIUnitName>(name);
                }));
            }
            UnitsInContext = assignment;
        }
    }
}
