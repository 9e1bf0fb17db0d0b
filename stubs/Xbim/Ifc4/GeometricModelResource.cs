// Stand-in for Xbim.Ifc4.GeometricModelResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.UtilityResource;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedBldgServiceElements;
using Xbim.Ifc4.HvacDomain;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.PropertyResource;

namespace Xbim.Ifc4.GeometricModelResource
{
    [ExpressArity(0)]
    public abstract partial class IfcTessellatedItem : IfcGeometricRepresentationItem, IIfcTessellatedItem;

    [ExpressArity(1)]
    public abstract partial class IfcTessellatedFaceSet : IfcTessellatedItem, IIfcTessellatedFaceSet
    {
        [EntityAttribute(1)]
        public IIfcCartesianPointList3D Coordinates { get; set; } = null!;
    }

    [ExpressArity(5)]
    public partial class IfcTriangulatedFaceSet : IfcTessellatedFaceSet, IIfcTriangulatedFaceSet
    {
        /// <summary>
        /// Xbim's IfcTriangulatedFaceSet also has Normals at position 2 and PnIndex at position 5.
        /// This stub declares only Closed and CoordIndex besides the inherited Coordinates, so two
        /// of the five positions in its arity have no property here.
        /// </summary>
        [EntityAttribute(3)]
        public bool? Closed { get; set; }

        [EntityAttribute(4)]
        public IItemSet<IItemSet<IfcPositiveInteger>> CoordIndex { get; } = new ItemSet<IItemSet<IfcPositiveInteger>>();
    }

    [ExpressArity(0)]
    public abstract partial class IfcCartesianPointList : IfcGeometricRepresentationItem, IIfcCartesianPointList;

    [ExpressArity(1)]
    public partial class IfcCartesianPointList3D : IfcCartesianPointList, IIfcCartesianPointList3D
    {
        [EntityAttribute(1)]
        public IItemSet<IItemSet<IfcLengthMeasure>> CoordList { get; } = new ItemSet<IItemSet<IfcLengthMeasure>>();
    }

    [ExpressArity(0)]
    public abstract partial class IfcSolidModel : IfcGeometricRepresentationItem, IIfcSolidModel;

    [ExpressArity(2)]
    public abstract partial class IfcSweptAreaSolid : IfcSolidModel, IIfcSweptAreaSolid
    {
        [EntityAttribute(1)]
        public IIfcProfileDef SweptArea { get; set; } = null!;

        [EntityAttribute(2)]
        public IIfcAxis2Placement3D? Position { get; set; }
    }

    [ExpressArity(4)]
    public partial class IfcExtrudedAreaSolid : IfcSweptAreaSolid, IIfcExtrudedAreaSolid
    {
        [EntityAttribute(3)]
        public IIfcDirection ExtrudedDirection { get; set; } = null!;

        [EntityAttribute(4)]
        public IfcPositiveLengthMeasure Depth { get; set; }
    }
}
