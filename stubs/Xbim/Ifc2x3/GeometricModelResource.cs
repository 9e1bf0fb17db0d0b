// Stand-in for Xbim.Ifc2x3.GeometricModelResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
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
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PropertyResource;

namespace Xbim.Ifc2x3.GeometricModelResource
{
    [ExpressArity(0)]
    public abstract partial class IfcSolidModel : IfcGeometricRepresentationItem;

    [ExpressArity(1)]
    public abstract partial class IfcManifoldSolidBrep : IfcSolidModel
    {
        [EntityAttribute(1)]
        public IfcClosedShell Outer { get; set; } = null!;
    }

    [ExpressArity(1)]
    public partial class IfcFacetedBrep : IfcManifoldSolidBrep;
}
