// Stand-in for Xbim.Ifc4.ProductExtension (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.UtilityResource;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedBldgServiceElements;
using Xbim.Ifc4.HvacDomain;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.PropertyResource;

namespace Xbim.Ifc4.ProductExtension
{
    [ExpressArity(8)]
    public abstract partial class IfcElement : IfcProduct, IIfcElement
    {
        /// <summary>
        /// Stored as a plain auto-property, so it can be set with no open transaction, whereas
        /// Xbim's own entity setters throw outside a transaction in a transactional model.
        /// </summary>
        [EntityAttribute(8)]
        public IfcIdentifier? Tag { get; set; }
    }

    [ExpressArity(8)]
    public abstract partial class IfcBuildingElement : IfcElement, IIfcBuildingElement;

    [ExpressArity(8)]
    public abstract partial class IfcSpatialElement : IfcProduct, IIfcSpatialElement
    {
        [EntityAttribute(8)]
        public IfcLabel? LongName { get; set; }
    }

    [ExpressArity(9)]
    public abstract partial class IfcSpatialStructureElement : IfcSpatialElement, IIfcSpatialStructureElement
    {
        [EntityAttribute(9)]
        public IfcElementCompositionEnum? CompositionType { get; set; }
    }

    [ExpressArity(14)]
    public partial class IfcSite : IfcSpatialStructureElement, IIfcSite;

    [ExpressArity(12)]
    public partial class IfcBuilding : IfcSpatialStructureElement, IIfcBuilding;

    [ExpressArity(10)]
    public partial class IfcBuildingStorey : IfcSpatialStructureElement, IIfcBuildingStorey
    {
        [EntityAttribute(10)]
        public IfcLengthMeasure? Elevation { get; set; }
    }

    [ExpressArity(11)]
    public partial class IfcSpace : IfcSpatialStructureElement, IIfcSpace
    {
        [EntityAttribute(10)]
        public IfcSpaceTypeEnum? PredefinedType { get; set; }

        [EntityAttribute(11)]
        public IfcLengthMeasure? ElevationWithFlooring { get; set; }
    }

    [ExpressArity(6)]
    public partial class IfcRelContainedInSpatialStructure : IfcRelationship, IIfcRelContainedInSpatialStructure
    {
        [EntityAttribute(5)]
        public IItemSet<IIfcProduct> RelatedElements { get; } = new ItemSet<IIfcProduct>();

        [EntityAttribute(6)]
        public IIfcSpatialElement RelatingStructure { get; set; } = null!;
    }

    [ExpressArity(5)]
    public partial class IfcSystem : IfcGroup, IIfcSystem;

    [ExpressArity(9)]
    public abstract partial class IfcElementType : IfcTypeProduct, IIfcElementType
    {
        [EntityAttribute(9)]
        public IfcLabel? ElementType { get; set; }
    }
}
