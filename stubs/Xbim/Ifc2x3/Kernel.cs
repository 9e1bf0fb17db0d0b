// Stand-in for Xbim.Ifc2x3.Kernel (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.Ifc2x3.ProductExtension;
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

namespace Xbim.Ifc2x3.Kernel
{
    [ExpressArity(4)]
    public abstract partial class IfcRoot : PersistEntity
    {
        [EntityAttribute(1)]
        public IfcGloballyUniqueId GlobalId { get; set; }

        /// <summary>
        /// Record position 2 (OwnerHistory in the IFC schema) has no property in this stub, unlike
        /// Xbim's IfcRoot, so owner history can be neither read nor set here.
        /// </summary>
        [EntityAttribute(3)]
        public IfcLabel? Name { get; set; }

        [EntityAttribute(4)]
        public IfcText? Description { get; set; }
    }

    [ExpressArity(4)]
    public abstract partial class IfcObjectDefinition : IfcRoot;

    [ExpressArity(5)]
    public abstract partial class IfcObject : IfcObjectDefinition
    {
        [EntityAttribute(5)]
        public IfcLabel? ObjectType { get; set; }
    }

    [ExpressArity(7)]
    public abstract partial class IfcProduct : IfcObject
    {
        [EntityAttribute(6)]
        public IfcObjectPlacement? ObjectPlacement { get; set; }

        [EntityAttribute(7)]
        public IfcProductRepresentation? Representation { get; set; }
    }

    [ExpressArity(9)]
    public partial class IfcProject : IfcObject
    {
        [EntityAttribute(6)]
        public IfcLabel? LongName { get; set; }

        [EntityAttribute(7)]
        public IfcLabel? Phase { get; set; }

        [EntityAttribute(8)]
        public IItemSet<IfcRepresentationContext> RepresentationContexts { get; } = new ItemSet<IfcRepresentationContext>();

        [EntityAttribute(9)]
        public IfcUnitAssignment UnitsInContext { get; set; } = null!;
    }

    [ExpressArity(5)]
    public partial class IfcGroup : IfcObject;

    [ExpressArity(6)]
    public partial class IfcTypeObject : IfcObjectDefinition
    {
        [EntityAttribute(5)]
        public IfcLabel? ApplicableOccurrence { get; set; }

        [EntityAttribute(6)]
        public IItemSet<IfcPropertySetDefinition> HasPropertySets { get; } = new ItemSet<IfcPropertySetDefinition>();
    }

    [ExpressArity(8)]
    public partial class IfcTypeProduct : IfcTypeObject
    {
        [EntityAttribute(7)]
        public IItemSet<IfcRepresentationMap> RepresentationMaps { get; } = new ItemSet<IfcRepresentationMap>();

        [EntityAttribute(8)]
        public IfcLabel? Tag { get; set; }
    }

    [ExpressArity(4)]
    public abstract partial class IfcRelationship : IfcRoot;

    [ExpressArity(6)]
    public partial class IfcRelAggregates : IfcRelationship
    {
        [EntityAttribute(5)]
        public IfcObjectDefinition RelatingObject { get; set; } = null!;

        [EntityAttribute(6)]
        public IItemSet<IfcObjectDefinition> RelatedObjects { get; } = new ItemSet<IfcObjectDefinition>();
    }

    [ExpressArity(7)]
    public partial class IfcRelAssignsToGroup : IfcRelationship
    {
        [EntityAttribute(5)]
        public IItemSet<IfcObjectDefinition> RelatedObjects { get; } = new ItemSet<IfcObjectDefinition>();

        /// <summary>
        /// Position 6 of the IFC record (RelatedObjectsType) has no property in this stub, unlike
        /// Xbim's class.
        /// </summary>
        [EntityAttribute(7)]
        public IfcGroup RelatingGroup { get; set; } = null!;
    }

    [ExpressArity(6)]
    public partial class IfcRelDefinesByProperties : IfcRelationship
    {
        [EntityAttribute(5)]
        public IItemSet<IfcObject> RelatedObjects { get; } = new ItemSet<IfcObject>();

        [EntityAttribute(6)]
        public IfcPropertySetDefinition RelatingPropertyDefinition { get; set; } = null!;
    }

    [ExpressArity(6)]
    public partial class IfcRelDefinesByType : IfcRelationship
    {
        [EntityAttribute(5)]
        public IItemSet<IfcObject> RelatedObjects { get; } = new ItemSet<IfcObject>();

        [EntityAttribute(6)]
        public IfcTypeObject RelatingType { get; set; } = null!;
    }

    [ExpressArity(4)]
    public abstract partial class IfcPropertySetDefinition : IfcRoot;

    [ExpressArity(5)]
    public partial class IfcPropertySet : IfcPropertySetDefinition
    {
        [EntityAttribute(5)]
        public IItemSet<IfcProperty> HasProperties { get; } = new ItemSet<IfcProperty>();
    }
}
