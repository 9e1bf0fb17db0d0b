// Stand-in for Xbim.Ifc2x3.MeasureResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.PropertyResource;

namespace Xbim.Ifc2x3.MeasureResource
{
    [ExpressArity(2)]
    public abstract partial class IfcNamedUnit : PersistEntity, IfcUnit
    {
        [EntityAttribute(2)]
        public IfcUnitEnum UnitType { get; set; }
    }

    [ExpressArity(4)]
    public partial class IfcSIUnit : IfcNamedUnit
    {
        [EntityAttribute(3)]
        public IfcSIPrefix? Prefix { get; set; }

        [EntityAttribute(4)]
        public IfcSIUnitName Name { get; set; }
    }

    [ExpressArity(1)]
    public partial class IfcUnitAssignment : PersistEntity
    {
        [EntityAttribute(1)]
        public IItemSet<IfcUnit> Units { get; } = new ItemSet<IfcUnit>();
    }
}
