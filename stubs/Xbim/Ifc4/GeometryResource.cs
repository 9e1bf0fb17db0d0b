// Stand-in for Xbim.Ifc4.GeometryResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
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
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.PropertyResource;

namespace Xbim.Ifc4.GeometryResource
{
    [ExpressArity(0)]
    public abstract partial class IfcRepresentationItem : PersistEntity, IIfcRepresentationItem;

    [ExpressArity(0)]
    public abstract partial class IfcGeometricRepresentationItem : IfcRepresentationItem, IIfcGeometricRepresentationItem;

    [ExpressArity(1)]
    public partial class IfcCartesianPoint : IfcGeometricRepresentationItem, IIfcCartesianPoint
    {
        /// <summary>
        /// Xbim's IfcCartesianPoint adds X, Y and Z shortcuts over Coordinates, but this stub has
        /// only the list itself, so components must be read from the list.
        /// </summary>
        [EntityAttribute(1)]
        public IItemSet<IfcLengthMeasure> Coordinates { get; } = new ItemSet<IfcLengthMeasure>();
    }

    [ExpressArity(1)]
    public partial class IfcDirection : IfcGeometricRepresentationItem, IIfcDirection
    {
        /// <summary>
        /// As with the point, Xbim's IfcDirection offers X, Y and Z shortcuts and a Normalise
        /// method over DirectionRatios, and this stub has neither.
        /// </summary>
        [EntityAttribute(1)]
        public IItemSet<IfcReal> DirectionRatios { get; } = new ItemSet<IfcReal>();
    }

    [ExpressArity(1)]
    public abstract partial class IfcPlacement : IfcGeometricRepresentationItem, IIfcPlacement
    {
        [EntityAttribute(1)]
        public IIfcCartesianPoint Location { get; set; } = null!;
    }

    [ExpressArity(3)]
    public partial class IfcAxis2Placement3D : IfcPlacement, IIfcAxis2Placement3D
    {
        [EntityAttribute(2)]
        public IIfcDirection? Axis { get; set; }

        [EntityAttribute(3)]
        public IIfcDirection? RefDirection { get; set; }
    }

    [ExpressArity(2)]
    public partial class IfcAxis2Placement2D : IfcPlacement, IIfcAxis2Placement2D
    {
        [EntityAttribute(2)]
        public IIfcDirection? RefDirection { get; set; }
    }

    [ExpressArity(4)]
    public abstract partial class IfcCartesianTransformationOperator : IfcGeometricRepresentationItem, IIfcCartesianTransformationOperator
    {
        [EntityAttribute(1)]
        public IIfcDirection? Axis1 { get; set; }

        [EntityAttribute(2)]
        public IIfcDirection? Axis2 { get; set; }

        [EntityAttribute(3)]
        public IIfcCartesianPoint LocalOrigin { get; set; } = null!;

        [EntityAttribute(4)]
        public IfcReal? Scale { get; set; }
    }

    [ExpressArity(5)]
    public partial class IfcCartesianTransformationOperator3D : IfcCartesianTransformationOperator, IIfcCartesianTransformationOperator3D
    {
        [EntityAttribute(5)]
        public IIfcDirection? Axis3 { get; set; }
    }

    [ExpressArity(2)]
    public partial class IfcMappedItem : IfcRepresentationItem, IIfcMappedItem
    {
        [EntityAttribute(1)]
        public IIfcRepresentationMap MappingSource { get; set; } = null!;

        [EntityAttribute(2)]
        public IIfcCartesianTransformationOperator MappingTarget { get; set; } = null!;
    }

    [ExpressArity(2)]
    public partial class IfcRepresentationMap : PersistEntity, IIfcRepresentationMap
    {
        [EntityAttribute(1)]
        public IIfcAxis2Placement MappingOrigin { get; set; } = null!;

        [EntityAttribute(2)]
        public IIfcRepresentation MappedRepresentation { get; set; } = null!;
    }
}
