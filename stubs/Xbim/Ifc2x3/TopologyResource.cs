// Stand-in for Xbim.Ifc2x3.TopologyResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PropertyResource;

namespace Xbim.Ifc2x3.TopologyResource
{
    [ExpressArity(0)]
    public abstract partial class IfcTopologicalRepresentationItem : IfcRepresentationItem;

    [ExpressArity(1)]
    public partial class IfcConnectedFaceSet : IfcTopologicalRepresentationItem
    {
        /// <summary>
        /// Unlike Xbim, whose Ifc2x3 topology classes also implement the matching Ifc4 IIfc*
        /// interfaces, these stubs implement none of them. Face sets, faces, bounds and loops here
        /// can be reached only through the Ifc2x3 types.
        /// </summary>
        [EntityAttribute(1)]
        public IItemSet<IfcFace> CfsFaces { get; } = new ItemSet<IfcFace>();
    }

    [ExpressArity(1)]
    public partial class IfcClosedShell : IfcConnectedFaceSet;

    [ExpressArity(1)]
    public partial class IfcFace : IfcTopologicalRepresentationItem
    {
        [EntityAttribute(1)]
        public IItemSet<IfcFaceBound> Bounds { get; } = new ItemSet<IfcFaceBound>();
    }

    [ExpressArity(2)]
    public partial class IfcFaceBound : IfcTopologicalRepresentationItem
    {
        [EntityAttribute(1)]
        public IfcLoop Bound { get; set; } = null!;

        [EntityAttribute(2)]
        public bool Orientation { get; set; }
    }

    [ExpressArity(2)]
    public partial class IfcFaceOuterBound : IfcFaceBound;

    [ExpressArity(0)]
    public abstract partial class IfcLoop : IfcTopologicalRepresentationItem;

    [ExpressArity(1)]
    public partial class IfcPolyLoop : IfcLoop
    {
        [EntityAttribute(1)]
        public IItemSet<IfcCartesianPoint> Polygon { get; } = new ItemSet<IfcCartesianPoint>();
    }
}
