// Stand-in for Xbim.Ifc2x3.RepresentationResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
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
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PropertyResource;

namespace Xbim.Ifc2x3.RepresentationResource
{
    [ExpressArity(2)]
    public abstract partial class IfcRepresentationContext : PersistEntity
    {
        [EntityAttribute(1)]
        public IfcLabel? ContextIdentifier { get; set; }

        [EntityAttribute(2)]
        public IfcLabel? ContextType { get; set; }
    }

    [ExpressArity(6)]
    public partial class IfcGeometricRepresentationContext : IfcRepresentationContext
    {
        [EntityAttribute(3)]
        public long CoordinateSpaceDimension { get; set; }

        [EntityAttribute(4)]
        public double? Precision { get; set; }

        [EntityAttribute(5)]
        public IfcAxis2Placement WorldCoordinateSystem { get; set; } = null!;

        [EntityAttribute(6)]
        public IfcDirection? TrueNorth { get; set; }
    }

    [ExpressArity(4)]
    public abstract partial class IfcRepresentation : PersistEntity, IfcLayeredItem
    {
        [EntityAttribute(1)]
        public IfcRepresentationContext ContextOfItems { get; set; } = null!;

        [EntityAttribute(2)]
        public IfcLabel? RepresentationIdentifier { get; set; }

        [EntityAttribute(3)]
        public IfcLabel? RepresentationType { get; set; }

        /// <summary>
        /// Unlike Xbim, whose Ifc2x3 IfcRepresentation also implements the Ifc4 IIfcRepresentation
        /// interface and offers inverse attributes such as LayerAssignments and
        /// OfProductRepresentation, this stub has neither. Code written against
        /// Xbim.Ifc4.Interfaces cannot take these objects, and a representation cannot be traced
        /// back to what uses it.
        /// </summary>
        [EntityAttribute(4)]
        public IItemSet<IfcRepresentationItem> Items { get; } = new ItemSet<IfcRepresentationItem>();
    }

    [ExpressArity(4)]
    public abstract partial class IfcShapeModel : IfcRepresentation;

    [ExpressArity(4)]
    public partial class IfcShapeRepresentation : IfcShapeModel;

    [ExpressArity(3)]
    public abstract partial class IfcProductRepresentation : PersistEntity
    {
        [EntityAttribute(1)]
        public IfcLabel? Name { get; set; }

        [EntityAttribute(2)]
        public IfcText? Description { get; set; }

        [EntityAttribute(3)]
        public IItemSet<IfcRepresentation> Representations { get; } = new ItemSet<IfcRepresentation>();
    }

    [ExpressArity(3)]
    public partial class IfcProductDefinitionShape : IfcProductRepresentation;
}
