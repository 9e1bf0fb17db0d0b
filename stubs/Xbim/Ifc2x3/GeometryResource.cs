// Stand-in for Xbim.Ifc2x3.GeometryResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PropertyResource;

namespace Xbim.Ifc2x3.GeometryResource
{
    [ExpressArity(0)]
    public abstract partial class IfcRepresentationItem : PersistEntity, IfcLayeredItem;

    [ExpressArity(0)]
    public abstract partial class IfcGeometricRepresentationItem : IfcRepresentationItem;

    [ExpressArity(1)]
    public partial class IfcCartesianPoint : IfcGeometricRepresentationItem
    {
        [EntityAttribute(1)]
        public IItemSet<IfcLengthMeasure> Coordinates { get; } = new ItemSet<IfcLengthMeasure>();
    }

    [ExpressArity(1)]
    public partial class IfcDirection : IfcGeometricRepresentationItem
    {
        [EntityAttribute(1)]
        public IItemSet<IfcReal> DirectionRatios { get; } = new ItemSet<IfcReal>();
    }

    [ExpressArity(1)]
    public abstract partial class IfcPlacement : IfcGeometricRepresentationItem
    {
        /// <summary>
        /// Unlike Xbim's generated properties, which load the entity on read and in a transactional
        /// model set values through the current transaction, these auto-properties only store the
        /// value, so a set here needs no open transaction.
        /// </summary>
        [EntityAttribute(1)]
        public IfcCartesianPoint Location { get; set; } = null!;
    }

    [ExpressArity(3)]
    public partial class IfcAxis2Placement3D : IfcPlacement, IfcAxis2Placement
    {
        [EntityAttribute(2)]
        public IfcDirection? Axis { get; set; }

        [EntityAttribute(3)]
        public IfcDirection? RefDirection { get; set; }
    }

    [ExpressArity(4)]
    public abstract partial class IfcCartesianTransformationOperator : IfcGeometricRepresentationItem
    {
        [EntityAttribute(1)]
        public IfcDirection? Axis1 { get; set; }

        [EntityAttribute(2)]
        public IfcDirection? Axis2 { get; set; }

        [EntityAttribute(3)]
        public IfcCartesianPoint LocalOrigin { get; set; } = null!;

        [EntityAttribute(4)]
        public double? Scale { get; set; }
    }

    [ExpressArity(5)]
    public partial class IfcCartesianTransformationOperator3D : IfcCartesianTransformationOperator
    {
        [EntityAttribute(5)]
        public IfcDirection? Axis3 { get; set; }
    }

    [ExpressArity(2)]
    public partial class IfcMappedItem : IfcRepresentationItem
    {
        [EntityAttribute(1)]
        public IfcRepresentationMap MappingSource { get; set; } = null!;

        [EntityAttribute(2)]
        public IfcCartesianTransformationOperator MappingTarget { get; set; } = null!;
    }

    [ExpressArity(2)]
    public partial class IfcRepresentationMap : PersistEntity
    {
        [EntityAttribute(1)]
        public IfcAxis2Placement MappingOrigin { get; set; } = null!;

        [EntityAttribute(2)]
        public IfcRepresentation MappedRepresentation { get; set; } = null!;
    }
}
