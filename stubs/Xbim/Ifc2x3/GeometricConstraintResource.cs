// Stand-in for Xbim.Ifc2x3.GeometricConstraintResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PropertyResource;

namespace Xbim.Ifc2x3.GeometricConstraintResource
{
    [ExpressArity(0)]
    public abstract partial class IfcObjectPlacement : PersistEntity;

    [ExpressArity(2)]
    public partial class IfcLocalPlacement : IfcObjectPlacement
    {
        [EntityAttribute(1)]
        public IfcObjectPlacement? PlacementRelTo { get; set; }

        [EntityAttribute(2)]
        public IfcAxis2Placement RelativePlacement { get; set; } = null!;
    }
}
