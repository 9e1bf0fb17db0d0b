// Stand-in for Xbim.Ifc2x3.ProductExtension (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PropertyResource;

namespace Xbim.Ifc2x3.ProductExtension
{
    [ExpressArity(8)]
    public abstract partial class IfcElement : IfcProduct
    {
        /// <summary>
        /// As throughout these stubs, this auto-property stores the value without Xbim's lazy
        /// loading or transaction and undo logging on set.
        /// </summary>
        [EntityAttribute(8)]
        public IfcIdentifier? Tag { get; set; }
    }

    [ExpressArity(8)]
    public abstract partial class IfcBuildingElement : IfcElement;

    [ExpressArity(9)]
    public partial class IfcBuildingElementProxy : IfcBuildingElement
    {
        [EntityAttribute(9)]
        public IfcElementCompositionEnum? CompositionType { get; set; }
    }

    [ExpressArity(9)]
    public abstract partial class IfcSpatialStructureElement : IfcProduct
    {
        [EntityAttribute(8)]
        public IfcLabel? LongName { get; set; }

        [EntityAttribute(9)]
        public IfcElementCompositionEnum CompositionType { get; set; }
    }

    [ExpressArity(14)]
    public partial class IfcSite : IfcSpatialStructureElement;

    [ExpressArity(12)]
    public partial class IfcBuilding : IfcSpatialStructureElement;

    [ExpressArity(10)]
    public partial class IfcBuildingStorey : IfcSpatialStructureElement
    {
        [EntityAttribute(10)]
        public IfcLengthMeasure? Elevation { get; set; }
    }

    [ExpressArity(11)]
    public partial class IfcSpace : IfcSpatialStructureElement
    {
        [EntityAttribute(10)]
        public IfcInternalOrExternalEnum InteriorOrExteriorSpace { get; set; }

        [EntityAttribute(11)]
        public IfcLengthMeasure? ElevationWithFlooring { get; set; }
    }

    [ExpressArity(6)]
    public partial class IfcRelContainedInSpatialStructure : IfcRelationship
    {
        [EntityAttribute(5)]
        public IItemSet<IfcProduct> RelatedElements { get; } = new ItemSet<IfcProduct>();

        [EntityAttribute(6)]
        public IfcSpatialStructureElement RelatingStructure { get; set; } = null!;
    }

    [ExpressArity(5)]
    public partial class IfcSystem : IfcGroup;

    [ExpressArity(9)]
    public abstract partial class IfcElementType : IfcTypeProduct
    {
        [EntityAttribute(9)]
        public IfcLabel? ElementType { get; set; }
    }

    [ExpressArity(9)]
    public abstract partial class IfcBuildingElementType : IfcElementType;

    [ExpressArity(10)]
    public partial class IfcBuildingElementProxyType : IfcBuildingElementType;
}
