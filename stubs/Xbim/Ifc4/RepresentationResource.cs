// Stand-in for Xbim.Ifc4.RepresentationResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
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
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.PropertyResource;

namespace Xbim.Ifc4.RepresentationResource
{
    [ExpressArity(2)]
    public abstract partial class IfcRepresentationContext : PersistEntity, IIfcRepresentationContext
    {
        [EntityAttribute(1)]
        public IfcLabel? ContextIdentifier { get; set; }

        [EntityAttribute(2)]
        public IfcLabel? ContextType { get; set; }
    }

    [ExpressArity(6)]
    public partial class IfcGeometricRepresentationContext : IfcRepresentationContext, IIfcGeometricRepresentationContext
    {
        /// <summary>
        /// This stub types the dimension as long and Precision as double?, where Xbim uses the
        /// IfcDimensionCount and IfcReal? defined types, so values read here carry no such wrapper.
        /// </summary>
        [EntityAttribute(3)]
        public long CoordinateSpaceDimension { get; set; }

        [EntityAttribute(4)]
        public double? Precision { get; set; }

        [EntityAttribute(5)]
        public IIfcAxis2Placement WorldCoordinateSystem { get; set; } = null!;

        [EntityAttribute(6)]
        public IIfcDirection? TrueNorth { get; set; }
    }

    [ExpressArity(4)]
    public abstract partial class IfcRepresentation : PersistEntity, IIfcRepresentation
    {
        [EntityAttribute(1)]
        public IIfcRepresentationContext ContextOfItems { get; set; } = null!;

        [EntityAttribute(2)]
        public IfcLabel? RepresentationIdentifier { get; set; }

        [EntityAttribute(3)]
        public IfcLabel? RepresentationType { get; set; }

        [EntityAttribute(4)]
        public IItemSet<IIfcRepresentationItem> Items { get; } = new ItemSet<IIfcRepresentationItem>();
    }

    [ExpressArity(4)]
    public abstract partial class IfcShapeModel : IfcRepresentation, IIfcShapeModel;

    [ExpressArity(4)]
    public partial class IfcShapeRepresentation : IfcShapeModel, IIfcShapeRepresentation;

    [ExpressArity(3)]
    public abstract partial class IfcProductRepresentation : PersistEntity, IIfcProductRepresentation
    {
        [EntityAttribute(1)]
        public IfcLabel? Name { get; set; }

        [EntityAttribute(2)]
        public IfcText? Description { get; set; }

        [EntityAttribute(3)]
        public IItemSet<IIfcRepresentation> Representations { get; } = new ItemSet<IIfcRepresentation>();
    }

    [ExpressArity(3)]
    public partial class IfcProductDefinitionShape : IfcProductRepresentation, IIfcProductDefinitionShape;
}
